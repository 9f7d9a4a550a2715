/*
 * Saves and loads an encrypted LocalLicenseValidation file through FileStoreBase. The caller's AES
 * key encrypts it, and loading does no bindings check.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;
using WeldaLio.Bo.Core.Local;

internal sealed class LocalValidationStore : FileStoreBase
{
    private static readonly XmlSerializer FileSerializer = XmlSerializer.FromTypes(new[] { typeof(LocalLicenseValidation) })[0];

    /// <summary>
    /// The directory comes from the same call the registration store uses, so for equal platform
    /// type and version both files share one directory.
    /// </summary>
    public LocalValidationStore(PlatformType platformType, Guid version)
    {
        var dir = PathResolver.GetTempDirLocation(platformType, version);
        SetFilePath(Path.Combine(dir, StoreFileNames.GetValidationFileName()));
    }

    public bool SaveValidation(SymmetricKey aesKey, LocalLicenseValidation validation)
    {
        return InternalSerialize(FileSerializer, aesKey, validation);
    }

    /// <summary>
    /// When deserialization fails, this returns false and validation stays null.
    /// </summary>
    public bool TryLoadValidation(SymmetricKey aesKey, out LocalLicenseValidation validation)
    {
        validation = null;

        object tmpValidation;

        if (!InternalDeserialize(FileSerializer, aesKey, out tmpValidation))
        {
            return false;
        }

        validation = (LocalLicenseValidation)tmpValidation;

        return true;
    }
}
