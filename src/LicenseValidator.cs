/*
 * Checks a license code with the server and turns the reply into a LocalLicenseValidation. The
 * request carries the code and the platform bindings. It is sent through RequestSender with the
 * RSA public key and AES key taken from the project options. After a successful exchange, a stored
 * registration is loaded for the same bindings. If its LicenseInfo differs from the server's, that
 * license info and response code are written back before the fresh result is returned.
 */
using System;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Bo.Core.Response;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.Services.Encryption;

internal sealed class LicenseValidator
{
    private readonly ProjectOptionsManualProtection _ops;
    private readonly ProxySettings _proxy;

    public LicenseValidator(ProjectOptionsManualProtection ops, ProxySettings proxy)
    {
        _ops = ops;
        _proxy = proxy;
    }

    /// <summary>
    /// Returns null for a null or empty code or when the server exchange fails. Otherwise it
    /// returns a new result built from the response, whether or not the stored registration was
    /// rewritten.
    /// </summary>
    public LocalLicenseValidation ValidateLicense(string code)
    {
        if (string.IsNullOrEmpty(code))
        {
            return null;
        }

        var bindingsProvider = new BindingsProvider();

        LicenseValidationResponse response;
        SymmetricKey aes;
        LocalRegistration registration;

        var pb = bindingsProvider.GetPlatformBindings(_ops.PlatformType);
        LocalRegistrationStore registrationStore;

        var request = new LicenseValidationRequest
        {
            ClientRsaPublicKey = null,
            PlatformBindings = pb,
            LicenseCode = code
        };

        RsaPublicKey key;
        RsaService.ImportKey(_ops.RsaPublicKeyBlob, out key);
        aes = KeyConverter.FromString(_ops.AesEncryptionKey);

        var communicator = new RequestSender(_ops.PlatformType, _proxy);
        object typedResponse;

        // The response comes back as an object and is cast to LicenseValidationResponse only after
        // the call reports success.
        if (!communicator.CommunicateWithServer(RequestType.LicenseValidation, request, aes, key, _ops.Version, out typedResponse))
        {
            return null;
        }

        response = (LicenseValidationResponse)typedResponse;
        registrationStore = new LocalRegistrationStore(_ops.PlatformType, _ops.Version);

        // The file is rewritten only when a registration loads, its stored bindings match pb and
        // its LicenseInfo differs. A missing or undecryptable file leaves the disk untouched.
        if (registrationStore.TryLoadRegistration(aes, pb, out registration) && !registration.LicenseInfo.Equals(response.LicenseInfo))
        {
            registration.LicenseInfo = response.LicenseInfo;
            // The stored code goes through GetXmlResponse, while the returned result converts the
            // same code through GetClientResponseCode.
            registration.ClientResponseCode = ResponseCodeConverter.GetXmlResponse(response.ResponseCode);
            registrationStore.SaveRegistration(aes, registration);
        }
        return GetLocalResponse(response);
    }

    /// <summary>
    /// Date is stamped with UtcNow when the result is built, not taken from the response.
    /// </summary>
    private LocalLicenseValidation GetLocalResponse(LicenseValidationResponse response)
    {
        return new LocalLicenseValidation
        {
            ClientResponseCode = ResponseCodeConverter.GetClientResponseCode(response.ResponseCode),
            Message = response.Message,
            Date = DateTime.UtcNow,
            LicenseInfo = response.LicenseInfo
        };
    }
}
