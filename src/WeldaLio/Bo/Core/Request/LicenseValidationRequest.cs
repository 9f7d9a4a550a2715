/*
 * A validation request: the client's bindings and license code, plus the base's key.
 */
using System;

namespace WeldaLio.Bo.Core.Request
{
    [Serializable]
    public class LicenseValidationRequest : RequestBase
    {
        public PlatformBindings PlatformBindings { get; set; }

        public string LicenseCode { get; set; }
    }
}
