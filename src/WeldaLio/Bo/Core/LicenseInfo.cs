/*
 * License data with value equality: two instances are equal when owner and expiration date match.
 */
using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class LicenseInfo
    {
        public string Owner { get; set; }

        public DateTime ExpirationDate { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as LicenseInfo;

            return other != null && Owner == other.Owner && ExpirationDate == other.ExpirationDate;
        }

        public override int GetHashCode()
        {
            // Ticks keep the full precision that Equals compares, so equal instances get equal
            // hashes.
            return String.Format("{0}|{1}", Owner, ExpirationDate.Ticks).GetHashCode();
        }
    }
}
