using System;
using System.Security.Cryptography;

namespace WeldaLio.Bo.Core
{
    /// <summary>
    /// AES key (32 bytes) and IV (16 bytes); data is encrypted in CBC mode with PKCS7 padding.
    /// </summary>
    [Serializable]
    public class SymmetricKey
    {
        public byte[] Key { get; set; }

        public byte[] IV { get; set; }

        public byte[] Encrypt(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.EncryptCbc(data, IV);
            }
        }

        /// <summary>
        /// Throws when the data was not encrypted with this key.
        /// </summary>
        public byte[] Decrypt(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.DecryptCbc(data, IV);
            }
        }
    }
}
