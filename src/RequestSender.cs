using System;
using System.Collections.Generic;
using System.Text;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Services.Encryption;

/// <summary>
/// Sends a request to the services saved by RemoteServicesClient and reads the reply, which the server
/// encrypts with the project's key.
/// </summary>
internal sealed class RequestSender
{
    private readonly ProxySettings _proxy;
    private readonly PlatformType _platformType;

    public RequestSender(PlatformType platformType, ProxySettings proxy)
    {
        _platformType = platformType;
        _proxy = proxy;
    }

    /// <summary>
    /// Returns false when no service list was saved, no service answers, or the reply cannot be read.
    /// </summary>
    public bool CommunicateWithServer(RequestType requestType, RequestBase request, SymmetricKey aes, RsaPublicKey serverKey, Guid version, out object response)
    {
        response = null;

        string[] baseUrls;

        if (!new ServiceRegistry(_platformType, version).TryLoad(aes, out baseUrls))
        {
            return false;
        }

        // As for the service list, the request goes with a one-off AES key wrapped with the server's key.
        SymmetricKey tempAes = new KeyGenerator().CreateAesKey();

        byte[] packet = PacketCodec.GetPacket(
            requestType,
            KeyWrapper.Encrypt(tempAes, serverKey),
            EnvelopeCodec.Serialize(requestType, request, tempAes),
            version
            );

        var formValues = new List<KeyValuePair<string, string>>();
        formValues.Add(new KeyValuePair<string, string>(requestType.ToString(), Convert.ToBase64String(packet)));

        foreach (string baseUrl in baseUrls)
        {
            var httpClient = new HttpClientWrapper(_proxy);
            httpClient.ChangeBaseUrl(baseUrl);

            byte[] reply;
            Encoding outEncoding;

            if (httpClient.PostRequestToServer(formValues, ResourceLookup.GetString(-524241189)) && httpClient.ReadPostResponse(65536, out reply, out outEncoding))
            {
                byte[] keyPart;
                byte[] body;

                return PacketCodec.GetParts(requestType, reply, out keyPart, out body) && EnvelopeCodec.Deserialize(requestType, body, aes, out response);
            }
        }

        return false;
    }
}
