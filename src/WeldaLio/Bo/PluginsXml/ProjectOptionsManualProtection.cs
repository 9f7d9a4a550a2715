/*
 * The project settings the client needs: platform, the server's RSA public key, the Base64 AES key
 * and the version.
 */
using System;

namespace WeldaLio.Bo.PluginsXml
{
    [Serializable]
    public class ProjectOptionsManualProtection
    {
        public PlatformType PlatformType { get; set; }

        public byte[] RsaPublicKeyBlob { get; set; }

        public string AesEncryptionKey { get; set; }

        public Guid Version { get; set; }
    }
}
