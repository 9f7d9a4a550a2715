using System;
using System.Linq;
using WeldaLio.Bo.Core;

namespace WeldaLio.Services.Encryption
{
    public static class KeyConverter
    {
        /// <summary>
        /// Reads Base64 of the 32 key bytes followed by the 16 IV bytes.
        /// </summary>
        public static SymmetricKey FromString(string value)
        {
            byte[] bytes = Convert.FromBase64String(value);

            return new SymmetricKey { Key = bytes.Take(32).ToArray(), IV = bytes.Skip(32).Take(16).ToArray() };
        }
    }
}
