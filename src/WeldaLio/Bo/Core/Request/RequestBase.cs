/*
 * Base of requests; carries the client's public key that the server wraps its reply key with.
 */
using System;
using WeldaLio.Services.Encryption;

namespace WeldaLio.Bo.Core.Request
{
    [Serializable]
    public class RequestBase
    {
        public RsaPublicKey ClientRsaPublicKey { get; set; }
    }
}
