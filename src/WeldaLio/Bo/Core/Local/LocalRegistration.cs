/*
 * A registration kept locally: its bindings, license data and response code as text.
 */
using System;

namespace WeldaLio.Bo.Core.Local
{
    [Serializable]
    public class LocalRegistration
    {
        public PlatformBindings CurrentBindings { get; set; }

        public LicenseInfo LicenseInfo { get; set; }

        public string ClientResponseCode { get; set; }
    }
}
