/*
 * xUnit builds a new instance for every test, so each test gets its own LicenseServer on a free
 * local port, a random 48-byte project key, the server's public key and a new version, and with it
 * a temp folder of its own. The tests cover fetching and saving the service list, refusing foreign
 * packets and keys, answering codes once the list exists, and rewriting only the registration
 * whose bindings match this machine. Dispose stops the server after each test.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.Constants;
using WeldaLio.Services.Encryption;
using Xunit;

public class LicenseServerTests : IDisposable
{
    private readonly LicenseServer _server;
    private readonly ProjectOptionsManualProtection _ops;
    private readonly SymmetricKey _aes;
    private readonly RsaPublicKey _serverKey;

    public LicenseServerTests()
    {
        // 48 bytes give the 32-byte key and the 16-byte IV.
        string projectKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(48));
        _server = new LicenseServer(projectKey);
        _ops = new ProjectOptionsManualProtection { PlatformType = PlatformType.Desktop, RsaPublicKeyBlob = _server.PublicKeyBlob, AesEncryptionKey = projectKey, Version = Guid.NewGuid() };
        _aes = KeyConverter.FromString(projectKey);
        RsaService.ImportKey(_ops.RsaPublicKeyBlob, out _serverKey);
    }

    public void Dispose()
    {
        _server.Stop();
    }

    [Fact]
    public void ServiceListComesFromTheFirstPathThatAnswersAndIsSaved()
    {
        string[] services;

        // The first URL points at a port that was just freed, and the test still expects the fetch
        // to succeed through the server's URL.
        Assert.True(FetchServices(new ProxySettings(), ClosedPortUrl(), _server.Url));
        Assert.True(new ServiceRegistry(PlatformType.Desktop, _ops.Version).TryLoad(_aes, out services));
        // The stub server lists only its own URL, so that is all the saved list holds.
        Assert.Equal(new[] { _server.Url }, services);
    }

    [Fact]
    public void ServiceListFailsWithoutAPathThatAnswersOrThroughAClosedProxy()
    {
        Assert.False(FetchServices(new ProxySettings(), ClosedPortUrl()));

        // The proxy points at a closed port, so the test expects the fetch to fail even though the
        // server itself is up.
        var proxy = new ProxySettings { ProxyType = ProxyType.Custom, Host = new ProxyHost { Address = "127.0.0.1", Port = new Uri(ClosedPortUrl()).Port } };

        Assert.False(FetchServices(proxy, _server.Url));
        Assert.Equal(new Uri("http://127.0.0.1:" + proxy.Host.Port), proxy.Host.Uri);
    }

    [Fact]
    public void PacketsAndKeysMeantForOthersAreRefused()
    {
        // The packet is 24 header bytes (4 type, 16 version, 4 key length), then 2 key bytes and 1
        // body byte: 27 in all.
        byte[] packet = PacketCodec.GetPacket(RequestType.GetRemoteServices, new byte[] { 1, 2 }, new byte[] { 3 }, Guid.NewGuid());
        byte[] key;
        byte[] body;
        object aes;

        // The packet holds type 0 but is read as type 1.
        Assert.False(PacketCodec.GetParts(RequestType.LicenseValidation, packet, out key, out body));
        // 25 bytes pass the 24-byte header check, but a key length of 2 exceeds the 1 byte left.
        Assert.False(PacketCodec.GetParts(RequestType.GetRemoteServices, packet.Take(25).ToArray(), out key, out body));
        // 20 bytes are shorter than the 24-byte header.
        Assert.False(PacketCodec.GetParts(RequestType.GetRemoteServices, packet.Take(20).ToArray(), out key, out body));
        // The key is wrapped for the server's public key, so an unrelated private key cannot
        // unwrap it.
        Assert.False(KeyWrapper.Decrypt(KeyWrapper.Encrypt(_aes, _serverKey), RsaService.CreateRsaKey(), out aes));
    }

    [Fact]
    public void CodeIsRefusedByTheServerOnceTheServiceListIsFetched()
    {
        var validator = new LicenseValidator(_ops, new ProxySettings());
        DateTime before = DateTime.UtcNow;

        // Before any service list is saved for this version, the test expects no answer.
        Assert.Null(validator.ValidateLicense("CODE-1"));
        Assert.True(FetchServices(new ProxySettings(), _server.Url));
        // An empty code is expected to give no answer even when a service list exists.
        Assert.Null(validator.ValidateLicense(""));

        var validation = validator.ValidateLicense("CODE-1");

        // The stub server refuses every code with this code, this message and an empty
        // LicenseInfo.
        Assert.Equal(ClientLicenseValidationResponseCode.WrongLicenseCode, validation.ClientResponseCode);
        Assert.Equal("The license code is not valid.", validation.Message);
        Assert.InRange(validation.Date, before, DateTime.UtcNow);
        // Both instances have a null Owner and a default ExpirationDate, so LicenseInfo.Equals
        // finds them equal.
        Assert.Equal(new LicenseInfo(), validation.LicenseInfo);
    }

    [Fact]
    public void ValidationRewritesOnlyTheRegistrationOfTheseBindings()
    {
        var own = new BindingsProvider().GetPlatformBindings(PlatformType.Desktop);
        var other = new PlatformBindings { PlatformType = PlatformType.Desktop, MachineName = "other-machine", UserName = own.UserName };
        var oldInfo = new LicenseInfo { Owner = "Owner", ExpirationDate = new DateTime(2030, 1, 1) };

        var registration = ValidateBeside(new LocalRegistration { CurrentBindings = own, LicenseInfo = oldInfo, ClientResponseCode = "Ok" });
        // The registration for this machine's bindings gets the refusal code as its enum name,
        // plus empty license data.
        Assert.Equal("WrongLicenseCode", registration.ClientResponseCode);
        Assert.Equal(new LicenseInfo(), registration.LicenseInfo);

        registration = ValidateBeside(new LocalRegistration { CurrentBindings = other, LicenseInfo = oldInfo, ClientResponseCode = "Ok" });
        // Bindings with another machine name keep their old code and license data.
        Assert.Equal("Ok", registration.ClientResponseCode);
        Assert.Equal(oldInfo, registration.LicenseInfo);
    }

    private bool FetchServices(ProxySettings proxy, params string[] baseUrls)
    {
        return new RemoteServicesClient(_ops.PlatformType, proxy).TryGetRemoteServices(baseUrls, _serverKey, _aes, _ops.Version);
    }

    private LocalRegistration ValidateBeside(LocalRegistration registration)
    {
        // A new version gives this call a fresh temp folder, so earlier saved files are not seen.
        _ops.Version = Guid.NewGuid();
        var store = new LocalRegistrationStore(_ops.PlatformType, _ops.Version);
        LocalRegistration loaded;

        Assert.True(FetchServices(new ProxySettings(), _server.Url));
        Assert.True(store.SaveRegistration(_aes, registration));
        // The server must answer for the registration to be rewritten.
        Assert.NotNull(new LicenseValidator(_ops, new ProxySettings()).ValidateLicense("CODE-1"));
        Assert.True(store.TryLoadRegistration(_aes, null, out loaded));

        return loaded;
    }

    private static string ClosedPortUrl()
    {
        // Port 0 lets the system pick a free port; once the listener stops, nothing is listening
        // on that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        return string.Format("http://127.0.0.1:{0}/", port);
    }
}
