using System;
using System.Collections.Generic;
using System.Text;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Bo.Core.Response;
using WeldaLio.Services.Encryption;

internal sealed class RemoteServicesClient
{
    private readonly ProxySettings _proxy;
    private readonly PlatformType _platformType;

    public RemoteServicesClient(PlatformType platformType, ProxySettings proxy)
    {
        _platformType = platformType;
        _proxy = proxy;
    }

    /// <summary>
    /// Fetches the remote service list from the first base path that answers and saves it encrypted
    /// with aesKey; returns false if every path fails or any decode step fails.
    /// </summary>
    public bool TryGetRemoteServices(string[] buPaths, RsaPublicKey publicKey, SymmetricKey aesKey, Guid version)
    {
        // A fresh RSA key pair per call lets the server wrap its reply key for this client only.
        RsaKey rsaKey = RsaService.CreateRsaKey();
        SymmetricKey tempAes;
        byte[] encryptedXml;
        var newPublic = rsaKey.ToPublicKey();

        var oRequest = new RequestBase
        {
            ClientRsaPublicKey = newPublic
        };

        var keyGenerator = new KeyGenerator();
        // The request is encrypted with a one-off AES key, which is itself wrapped with the
        // server's public key.
        tempAes = keyGenerator.CreateAesKey();

        byte[] serializedRequest = EnvelopeCodec.Serialize(
            RequestType.GetRemoteServices,
            oRequest,
            tempAes
            );

        byte[] encryptedKey = KeyWrapper.Encrypt(
            tempAes,
            publicKey
            );

        byte[] location = PacketCodec.GetLocation(
            RequestType.GetRemoteServices,
            encryptedKey,
            serializedRequest,
            version
            );

        encryptedXml = null;

        // Paths are tried in order and the loop stops at the first success; an empty array leaves
        // encryptedXml null.
        foreach (string buPath in buPaths)
        {
            if (CommunicateWithUrl(buPath, location, out encryptedXml))
            {
                break;
            }
        }

        if (encryptedXml == null)
        {
            return false;
        }

        byte[] encryptedKeyResponse;
        byte[] encryptedResponse;

        if (!PacketCodec.GetParts(RequestType.GetRemoteServices, encryptedXml, out encryptedKeyResponse, out encryptedResponse))
        {
            return false;
        }

        object aesInstance;

        // The server's reply key can only be unwrapped with the private half of the key pair made
        // above.
        if (!KeyWrapper.Decrypt(encryptedKeyResponse, rsaKey, out aesInstance))
        {
            return false;
        }

        var responseKey = (SymmetricKey)aesInstance;

        object oResponse;

        if (!EnvelopeCodec.Deserialize(RequestType.GetRemoteServices, encryptedResponse, responseKey, out oResponse))
        {
            return false;
        }

        var response = (RemoteServicesResponse)oResponse;

        // Nothing is saved unless every decode step succeeded.
        var registry = new ServiceRegistry(_platformType, version);

        if (!registry.Save(aesKey, response.RemoteServices))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Posts the packet as a Base64 form value named after the request type; the parameter holds
    /// the whole packet, not just a key.
    /// </summary>
    private bool CommunicateWithUrl(string url, byte[] encryptedKey, out byte[] outReader)
    {
        outReader = null;

        var webTasks = new HttpClientWrapper(_proxy);
        webTasks.ChangeBuString(url);

        var qResult = new List<KeyValuePair<string, string>>();

        qResult.Add(new KeyValuePair<string, string>(RequestType.GetRemoteServices.ToString(), System.Convert.ToBase64String(encryptedKey)));

        if (!webTasks.PostRequestToServer(qResult, ResourceLookup.GetString(-524241189)))
        {
            return false;
        }

        Encoding outEncoding;

        // The response is read with a limit of 65536, passed as given.
        if (!webTasks.ReadPostResponse(65536, out outReader, out outEncoding))
        {
            return false;
        }

        return true;
    }
}
