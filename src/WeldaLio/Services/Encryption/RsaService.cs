/*
 * Creates 2048-bit RSA keys as private key blobs, and accepts a byte blob as a public key only
 * when it parses as one.
 */
using System.Security.Cryptography;

namespace WeldaLio.Services.Encryption
{
    public static class RsaService
    {
        public static RsaKey CreateRsaKey()
        {
            using (var rsa = RSA.Create(2048))
            {
                return new RsaKey { Blob = rsa.ExportRSAPrivateKey() };
            }
        }

        /// <summary>
        /// Returns false and a null key when the blob is no RSA public key.
        /// </summary>
        public static bool ImportKey(byte[] blob, out RsaPublicKey key)
        {
            key = null;

            using (var rsa = RSA.Create())
            {
                try
                {
                    int bytesRead;
                    // Only a CryptographicException counts as a bad blob; the parsed key is
                    // discarded and the caller's blob is the one kept.
                    rsa.ImportRSAPublicKey(blob, out bytesRead);
                }
                catch (CryptographicException)
                {
                    return false;
                }
            }

            key = new RsaPublicKey { Blob = blob };

            return true;
        }
    }
}
