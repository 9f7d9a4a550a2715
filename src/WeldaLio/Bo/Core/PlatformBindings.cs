/*
 * Identifies where the client runs, by platform type, machine name and user name, with value
 * equality over all three.
 */
using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class PlatformBindings
    {
        public PlatformType PlatformType { get; set; }

        public string MachineName { get; set; }

        public string UserName { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as PlatformBindings;

            return other != null && PlatformType == other.PlatformType && MachineName == other.MachineName && UserName == other.UserName;
        }

        public override int GetHashCode()
        {
            // Joins the three values with '|', for example "Desktop|host|user", so equal bindings
            // get equal hashes.
            return String.Format("{0}|{1}|{2}", PlatformType, MachineName, UserName).GetHashCode();
        }
    }
}
