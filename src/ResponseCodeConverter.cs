using System;

using WeldaLio.Constants;

internal static class ResponseCodeConverter
{
    /// <summary>
    /// Gives the client code of a server response code; an undefined code gives CannotValidate.
    /// </summary>
    public static ClientLicenseValidationResponseCode GetClientResponseCode(int responseCode)
    {
        if (!Enum.IsDefined(typeof(ClientLicenseValidationResponseCode), responseCode))
        {
            return ClientLicenseValidationResponseCode.CannotValidate;
        }

        return (ClientLicenseValidationResponseCode)responseCode;
    }

    public static string GetXmlResponse(int responseCode)
    {
        return GetClientResponseCode(responseCode).ToString();
    }
}
