/*
 * Gets the remote service list from a server and stores it through ServiceRegistry. Each call
 * makes a fresh RSA key pair and a temporary AES key. The request is encrypted with the temporary
 * key, that key is wrapped with the server's public key, and both go into one versioned packet.
 * The packet is posted to each base URL in turn until one answers. The reply carries its own
 * wrapped key, which only the fresh private key can unwrap. The caller's aesKey only encrypts the
 * saved list.
 */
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
    /// Fetches the remote service list from the first base URL that answers and saves it encrypted
    /// with aesKey; returns false if every URL fails or any decode step fails.
    /// </summary>
    public bool TryGetRemoteServices(string[] baseUrls, RsaPublicKey publicKey, SymmetricKey aesKey, Guid version)
    {
        // The public half goes in the request so the server can wrap its response key. The private
        // half is kept for KeyWrapper.Decrypt below.
        RsaKey rsaKey = RsaService.CreateRsaKey();
        SymmetricKey tempAes;
        byte[] reply;
        var newPublic = rsaKey.ToPublicKey();

        var oRequest = new RequestBase
        {
            ClientRsaPublicKey = newPublic
        };

        var keyGenerator = new KeyGenerator();
        // This key only encrypts the outgoing request body, and the response is read with the key
        // the server sends back.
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

        // The packet is built once and the same bytes are sent to every URL tried.
        byte[] packet = PacketCodec.GetPacket(
            RequestType.GetRemoteServices,
            encryptedKey,
            serializedRequest,
            version
            );

        reply = null;

        // URLs are tried in order and the loop stops at the first success; an empty array leaves
        // reply null.
        foreach (string baseUrl in baseUrls)
        {
            if (CommunicateWithUrl(baseUrl, packet, out reply))
            {
                break;
            }
        }

        if (reply == null)
        {
            return false;
        }

        byte[] encryptedKeyResponse;
        byte[] encryptedResponse;

        if (!PacketCodec.GetParts(RequestType.GetRemoteServices, reply, out encryptedKeyResponse, out encryptedResponse))
        {
            return false;
        }

        object aesInstance;

        if (!KeyWrapper.Decrypt(encryptedKeyResponse, rsaKey, out aesInstance))
        {
            return false;
        }

        // This key comes from the server's reply and is distinct from tempAes.
        var responseKey = (SymmetricKey)aesInstance;

        object oResponse;

        if (!EnvelopeCodec.Deserialize(RequestType.GetRemoteServices, encryptedResponse, responseKey, out oResponse))
        {
            return false;
        }

        var response = (RemoteServicesResponse)oResponse;

        // The registry is located by the same platform type and version that went into the packet.
        var registry = new ServiceRegistry(_platformType, version);

        if (!registry.Save(aesKey, response.RemoteServices))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Posts the packet as a Base64 form value named after the request type.
    /// </summary>
    private bool CommunicateWithUrl(string url, byte[] packet, out byte[] reply)
    {
        reply = null;

        // Each URL gets a new client with the stored proxy, so changing the base URL here does not
        // affect other attempts.
        var httpClient = new HttpClientWrapper(_proxy);
        httpClient.ChangeBaseUrl(url);

        var formValues = new List<KeyValuePair<string, string>>();

        formValues.Add(new KeyValuePair<string, string>(RequestType.GetRemoteServices.ToString(), Convert.ToBase64String(packet)));

        if (!httpClient.PostRequestToServer(formValues, ResourceLookup.GetString(-524241189)))
        {
            return false;
        }

        Encoding outEncoding;

        // If reading the reply fails, this returns false and the caller's loop moves on to the
        // next URL, even though the post itself succeeded.
        if (!httpClient.ReadPostResponse(65536, out reply, out outEncoding))
        {
            return false;
        }

        return true;
    }
}
