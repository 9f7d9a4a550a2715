/*
 * The result of one license validation kept on the client: response code, message, time and
 * license data.
 */
using System;
using WeldaLio.Constants;

namespace WeldaLio.Bo.Core.Local
{
    [Serializable]
    public class LocalLicenseValidation
    {
        public ClientLicenseValidationResponseCode ClientResponseCode { get; set; }

        public string Message { get; set; }

        public DateTime Date { get; set; }

        public LicenseInfo LicenseInfo { get; set; }
    }
}
