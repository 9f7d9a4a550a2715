/*
 * Exercises the local registration and validation stores by saving an object with one AES key and
 * loading it back. The tests check which fields survive the round trip and which keys or bindings
 * make a load fail. xUnit creates a new class instance for each test, so each test gets its own
 * key and version Guid.
 */
using System;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;
using WeldaLio.Constants;
using WeldaLio.Services.Encryption;
using Xunit;

public class StoreTests
{
    private readonly SymmetricKey _aes = new KeyGenerator().CreateAesKey();
    private readonly Guid _version = Guid.NewGuid();

    [Fact]
    public void RegistrationLoadsOnlyForItsBindingsAndKey()
    {
        var pb = new BindingsProvider().GetPlatformBindings(PlatformType.Desktop);
        var store = new LocalRegistrationStore(PlatformType.Desktop, _version);
        var saved = new LocalRegistration { CurrentBindings = pb, LicenseInfo = new LicenseInfo { Owner = "Owner", ExpirationDate = new DateTime(2030, 1, 1) }, ClientResponseCode = "Ok" };
        LocalRegistration loaded;

        Assert.True(store.SaveRegistration(_aes, saved));
        Assert.True(store.TryLoadRegistration(_aes, pb, out loaded));
        Assert.Equal(saved.CurrentBindings, loaded.CurrentBindings);
        Assert.Equal(saved.LicenseInfo, loaded.LicenseInfo);
        Assert.Equal("Ok", loaded.ClientResponseCode);

        // A different machine name with the same user name must not load, and the out value must
        // be left null.
        Assert.False(store.TryLoadRegistration(_aes, new PlatformBindings { MachineName = "other-machine", UserName = pb.UserName }, out loaded));
        Assert.Null(loaded);
        // A freshly generated key must not be able to read what was saved with _aes.
        Assert.False(store.TryLoadRegistration(new KeyGenerator().CreateAesKey(), pb, out loaded));
        // Null bindings with the right key still load, so the binding check only applies when
        // bindings are passed.
        Assert.True(store.TryLoadRegistration(_aes, null, out loaded));
    }

    [Fact]
    public void ValidationRoundTripsAndAMissingFileGivesFalse()
    {
        var store = new LocalValidationStore(PlatformType.Desktop, _version);
        var saved = new LocalLicenseValidation { ClientResponseCode = ClientLicenseValidationResponseCode.LicenseIsBlocked, Message = "Blocked", Date = DateTime.UtcNow, LicenseInfo = new LicenseInfo { Owner = "Owner" } };
        LocalLicenseValidation loaded;

        // Before any save, with this test's new version Guid, loading must return false and give
        // null.
        Assert.False(store.TryLoadValidation(_aes, out loaded));
        Assert.Null(loaded);

        Assert.True(store.SaveValidation(_aes, saved));
        Assert.True(store.TryLoadValidation(_aes, out loaded));
        Assert.Equal(saved.ClientResponseCode, loaded.ClientResponseCode);
        Assert.Equal(saved.Message, loaded.Message);
        Assert.Equal(saved.Date, loaded.Date);
        Assert.Equal(saved.LicenseInfo, loaded.LicenseInfo);
    }
}
