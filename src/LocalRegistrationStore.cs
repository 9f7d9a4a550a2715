/*
 * Saves and loads an encrypted LocalRegistration file in a temp directory picked by platform type
 * and version. FileStoreBase does the encrypted serialization with the caller's AES key. Loading
 * also checks the stored bindings.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;

internal sealed class LocalRegistrationStore : FileStoreBase
{
    /// <summary>
    /// One serializer is shared by every instance.
    /// </summary>
    private static readonly XmlSerializer FileSerializer = XmlSerializer.FromTypes(new[] { typeof(LocalRegistration) })[0];

    public LocalRegistrationStore(PlatformType platformType, Guid version)
    {
        var dir = PathResolver.GetTempDirLocation(platformType, version);
        SetFilePath(Path.Combine(dir, StoreFileNames.GetRegistrationFileName()));
    }

    public bool SaveRegistration(SymmetricKey aesKey, LocalRegistration registration)
    {
        return InternalSerialize(FileSerializer, aesKey, registration);
    }

    /// <summary>
    /// Returns false with a null registration if the file fails to deserialize or its
    /// CurrentBindings differ from pb. A null pb skips the bindings check.
    /// </summary>
    public bool TryLoadRegistration(SymmetricKey aesKey, PlatformBindings pb, out LocalRegistration registration)
    {
        registration = null;

        object tmpReg;

        if (!InternalDeserialize(FileSerializer, aesKey, out tmpReg))
        {
            return false;
        }

        var reg = (LocalRegistration)tmpReg;

        if (pb != null && !pb.Equals(reg.CurrentBindings))
        {
            return false;
        }

        registration = reg;

        return true;
    }
}
