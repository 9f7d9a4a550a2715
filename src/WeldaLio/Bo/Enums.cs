/*
 * Platform and request types; packets carry a request type as an int32.
 */
namespace WeldaLio.Bo
{
    public enum PlatformType
    {
        Desktop = 0,
    }

    public enum RequestType
    {
        GetRemoteServices = 0,
        LicenseValidation = 1,
    }
}
