/*
 * Saves and loads the server's service list as encrypted XML of a string array, in services.dat
 * inside the temp folder of the platform and version. RequestSender loads it before sending any
 * request.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;

/// <summary>
/// Stores the server's service list in an encrypted file beside the registration file.
/// </summary>
internal sealed class ServiceRegistry : FileStoreBase
{
    /// <summary>
    /// One string[] serializer is built once and shared by all instances.
    /// </summary>
    private static readonly XmlSerializer FileSerializer = XmlSerializer.FromTypes(new[] { typeof(string[]) })[0];

    public ServiceRegistry(PlatformType platformType, Guid version)
    {
        var dir = PathResolver.GetTempDirLocation(platformType, version);
        SetFilePath(Path.Combine(dir, StoreFileNames.GetServicesFileName()));
    }

    public bool Save(SymmetricKey aesKey, string[] services)
    {
        return InternalSerialize(FileSerializer, aesKey, services);
    }

    public bool TryLoad(SymmetricKey aesKey, out string[] services)
    {
        object tmpServices;

        bool loaded = InternalDeserialize(FileSerializer, aesKey, out tmpServices);
        // When loading fails, tmpServices is null, so services is null too and the cast does not
        // throw.
        services = (string[])tmpServices;

        return loaded;
    }
}
