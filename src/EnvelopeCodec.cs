/*
 * Serialize writes XML of the value's runtime type and encrypts it. Deserialize picks the response
 * type from the request type, then decrypts and reads the data, and any failure becomes false.
 * Both sides must use matching keys and request types.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Response;

/// <summary>
/// Turns a request into encrypted XML, and an encrypted reply back into the response type of its
/// request type.
/// </summary>
internal static class EnvelopeCodec
{
    public static byte[] Serialize(RequestType requestType, object value, SymmetricKey aesKey)
    {
        using (var stream = new MemoryStream())
        {
            new XmlSerializer(value.GetType()).Serialize(stream, value);
            return aesKey.Encrypt(stream.ToArray());
        }
    }

    public static bool Deserialize(RequestType requestType, byte[] data, SymmetricKey aesKey, out object value)
    {
        value = null;

        // Any request type other than LicenseValidation (here only GetRemoteServices) is read as a
        // RemoteServicesResponse.
        var responseType = requestType == RequestType.LicenseValidation ? typeof(LicenseValidationResponse) : typeof(RemoteServicesResponse);

        try
        {
            using (var stream = new MemoryStream(aesKey.Decrypt(data)))
            {
                value = new XmlSerializer(responseType).Deserialize(stream);
            }
        }
        catch (Exception)
        {
            // A wrong key, bad padding or XML of another type all end here, and value stays null.
            return false;
        }

        return true;
    }
}
