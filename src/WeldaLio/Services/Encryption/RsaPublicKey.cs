/*
 * An RSA public key, kept as its PKCS#1 blob bytes.
 */
using System;

namespace WeldaLio.Services.Encryption
{
    [Serializable]
    public class RsaPublicKey
    {
        public byte[] Blob { get; set; }
    }
}
