// A stand-in for the licence server, which cannot be had here. It listens on 127.0.0.1 at a free port
// and does the real exchange for the service list; it always refuses a license code, and nothing makes
// it accept one.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Xml.Serialization;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Request;
using WeldaLio.Bo.Core.Response;
using WeldaLio.Constants;
using WeldaLio.Services.Encryption;

internal sealed class LicenseServer
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly RsaKey _rsaKey = RsaService.CreateRsaKey();
    private readonly SymmetricKey _projectKey;

    /// <summary>
    /// Takes the project's key, which the real server also holds.
    /// </summary>
    public LicenseServer(string aesEncryptionKey)
    {
        _projectKey = KeyConverter.FromString(aesEncryptionKey);

        var freePort = new TcpListener(IPAddress.Loopback, 0);
        freePort.Start();
        Url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)freePort.LocalEndpoint).Port);
        freePort.Stop();

        _listener.Prefixes.Add(Url);
        _listener.Start();
        new Thread(Listen) { IsBackground = true }.Start();
    }

    public string Url { get; private set; }

    public byte[] PublicKeyBlob
    {
        get { return _rsaKey.ToPublicKey().Blob; }
    }

    public void Stop()
    {
        _listener.Close();
    }

    private void Listen()
    {
        while (true)
        {
            HttpListenerContext context;

            try
            {
                context = _listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }

            byte[] reply = null;

            try
            {
                reply = Answer(context.Request);
            }
            catch (Exception)
            {
            }

            if (reply == null)
            {
                context.Response.StatusCode = (int)HttpStatusCode.BadRequest;
            }
            else
            {
                context.Response.OutputStream.Write(reply, 0, reply.Length);
            }

            context.Response.Close();
        }
    }

    private byte[] Answer(HttpListenerRequest request)
    {
        var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());

        foreach (RequestType type in Enum.GetValues(typeof(RequestType)))
        {
            byte[] key;
            byte[] body;

            if (form[type.ToString()] == null || !PacketCodec.GetParts(type, Convert.FromBase64String(form[type.ToString()]), out key, out body))
            {
                continue;
            }

            if (type == RequestType.LicenseValidation)
            {
                var refusal = new LicenseValidationResponse
                {
                    ResponseCode = (int)ClientLicenseValidationResponseCode.WrongLicenseCode,
                    Message = "The license code is not valid.",
                    LicenseInfo = new LicenseInfo()
                };

                return PacketCodec.GetPacket(type, new byte[0], EnvelopeCodec.Serialize(type, refusal, _projectKey), Guid.Empty);
            }

            object requestKey;

            if (!KeyWrapper.Decrypt(key, _rsaKey, out requestKey))
            {
                return null;
            }

            var servicesRequest = (RequestBase)new XmlSerializer(typeof(RequestBase)).Deserialize(new MemoryStream(((SymmetricKey)requestKey).Decrypt(body)));
            var replyKey = new KeyGenerator().CreateAesKey();
            var response = new RemoteServicesResponse { RemoteServices = new[] { Url } };

            return PacketCodec.GetPacket(type, KeyWrapper.Encrypt(replyKey, servicesRequest.ClientRsaPublicKey), EnvelopeCodec.Serialize(type, response, replyKey), Guid.Empty);
        }

        return null;
    }
}
