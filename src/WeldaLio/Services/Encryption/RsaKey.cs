/*
 * Holds an RSA private key as a PKCS#1 blob and derives the matching public key.
 */
using System;
using System.Security.Cryptography;

namespace WeldaLio.Services.Encryption
{
    [Serializable]
    public class RsaKey
    {
        public byte[] Blob { get; set; }

        public RsaPublicKey ToPublicKey()
        {
            using (var rsa = RSA.Create())
            {
                int bytesRead;
                // The private key is loaded only so that its public part can be exported as a
                // PKCS#1 public key blob.
                rsa.ImportRSAPrivateKey(Blob, out bytesRead);
                return new RsaPublicKey { Blob = rsa.ExportRSAPublicKey() };
            }
        }
    }
}
