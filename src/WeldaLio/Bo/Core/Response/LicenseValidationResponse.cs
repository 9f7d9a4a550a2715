/*
 * The server's validation answer: a numeric response code, a message and license data.
 */
using System;

namespace WeldaLio.Bo.Core.Response
{
    [Serializable]
    public class LicenseValidationResponse
    {
        public int ResponseCode { get; set; }

        public string Message { get; set; }

        public LicenseInfo LicenseInfo { get; set; }
    }
}
