/*
 * Registers three devices under one video input category, one of them with no Value, and tries to
 * add a filter named by the first argument to a new graph. It then starts a local LicenseServer
 * with a random project key and fetches the service list from it. Each remaining argument, or
 * "CODE-1" alone, is validated as a license code. The last answered validation is saved to and
 * reloaded from the local store, and then the server is stopped. The service list is fetched
 * before any validation; in the tests, a validator asked before that gets no answer.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

using AirPlayer.Common.DirectShow;
using DirectShow;
using DirectShow.Helper;
using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Bo.PluginsXml;
using WeldaLio.Services.Encryption;

// The host application's part. Arguments: a device name, then license codes.
internal static class Program
{
    private static void Main(string[] args)
    {
        // All three devices go into this category, the same one that AddFilterByName is asked to
        // search.
        var videoInput = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
        DSCategory.InstalledDevices.Add(new DSDevice { Category = videoInput, Name = "USB Camera", Value = new object() });
        DSCategory.InstalledDevices.Add(new DSDevice { Category = videoInput, Name = "Screen Capture", Value = new object() });
        // Unlike the other two, this device has no Value.
        DSCategory.InstalledDevices.Add(new DSDevice { Category = videoInput, Name = "Broken Camera", Value = null });

        // With no arguments, the lowercase name "usb camera" is tried.
        string deviceName = args.Length > 0 ? args[0] : "usb camera";
        var graph = new FilterGraph();
        bool added = Utils.AddFilterByName(graph, videoInput, deviceName) != null;
        Console.WriteLine(added ? "Filter added to the graph as \"{0}\"." : "No filter added for \"{0}\".", deviceName);

        // 48 random bytes fill the 32-byte AES key and the 16-byte IV that KeyConverter.FromString
        // reads from this Base64 text.
        var ops = new ProjectOptionsManualProtection { PlatformType = PlatformType.Desktop, AesEncryptionKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(48)), Version = Guid.NewGuid() };
        // The server gets the same key text, so replies it encrypts can be read with aes below.
        var server = new LicenseServer(ops.AesEncryptionKey);
        ops.RsaPublicKeyBlob = server.PublicKeyBlob;
        var proxy = new ProxySettings();
        var aes = KeyConverter.FromString(ops.AesEncryptionKey);
        RsaPublicKey serverKey;
        // serverKey wraps the same blob once that blob parses as an RSA public key.
        RsaService.ImportKey(ops.RsaPublicKeyBlob, out serverKey);

        // The stub server lists only its own Url as a service.
        bool fetched = new RemoteServicesClient(ops.PlatformType, proxy).TryGetRemoteServices(new[] { server.Url }, serverKey, aes, ops.Version);
        Console.WriteLine("Service list fetched from {0}: {1}", server.Url, fetched);

        var validator = new LicenseValidator(ops, proxy);
        LocalLicenseValidation last = null;

        // Codes start after the device name; with at most one argument, only "CODE-1" is used.
        foreach (string code in args.Length > 1 ? args.Skip(1) : new[] { "CODE-1" })
        {
            var validation = validator.ValidateLicense(code);

            if (validation == null)
            {
                Console.WriteLine("\"{0}\": no answer", code);
                continue;
            }

            Console.WriteLine("\"{0}\": {1}, {2} ({3:u})", code, validation.ClientResponseCode, validation.Message, validation.Date);
            last = validation;
        }

        var store = new LocalValidationStore(ops.PlatformType, ops.Version);
        LocalLicenseValidation kept;

        // Short-circuits: nothing is saved when no code was answered, and a load happens only
        // after a successful save.
        if (last != null && store.SaveValidation(aes, last) && store.TryLoadValidation(aes, out kept))
        {
            Console.WriteLine("Last validation kept: {0}", kept.ClientResponseCode);
        }

        // Closing the listener makes GetContext throw, which ends the server's background loop.
        server.Stop();
    }
}
