using System;
using System.Linq;
using System.Security.Cryptography;
using WeldaLio.Bo.Core;

namespace WeldaLio.Services.Encryption
{
    /// <summary>
    /// Wraps an AES key (key, then IV) with RSA OAEP-SHA1.
    /// </summary>
    public static class KeyWrapper
    {
        public static byte[] Encrypt(SymmetricKey key, RsaPublicKey publicKey)
        {
            using (var rsa = RSA.Create())
            {
                int bytesRead;
                rsa.ImportRSAPublicKey(publicKey.Blob, out bytesRead);
                return rsa.Encrypt(key.Key.Concat(key.IV).ToArray(), RSAEncryptionPadding.OaepSHA1);
            }
        }

        /// <summary>
        /// Gives the SymmetricKey back; false on any failure, such as another RSA key.
        /// </summary>
        public static bool Decrypt(byte[] data, RsaKey rsaKey, out object key)
        {
            key = null;

            try
            {
                using (var rsa = RSA.Create())
                {
                    int bytesRead;
                    rsa.ImportRSAPrivateKey(rsaKey.Blob, out bytesRead);
                    byte[] bytes = rsa.Decrypt(data, RSAEncryptionPadding.OaepSHA1);
                    key = new SymmetricKey { Key = bytes.Take(32).ToArray(), IV = bytes.Skip(32).ToArray() };
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
