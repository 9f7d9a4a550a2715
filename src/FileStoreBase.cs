using System;
using System.IO;
using System.Xml.Serialization;

using WeldaLio.Bo.Core;

/// <summary>
/// Keeps one object in a file as XML encrypted with an AES key.
/// </summary>
internal abstract class FileStoreBase
{
    private string _filePath;

    protected void SetFilePath(string filePath)
    {
        _filePath = filePath;
    }

    protected bool InternalSerialize(XmlSerializer serializer, SymmetricKey aesKey, object value)
    {
        try
        {
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, value);
                File.WriteAllBytes(_filePath, aesKey.Encrypt(stream.ToArray()));
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false and null when the file is missing or cannot be decrypted or read.
    /// </summary>
    protected bool InternalDeserialize(XmlSerializer serializer, SymmetricKey aesKey, out object value)
    {
        value = null;

        try
        {
            using (var stream = new MemoryStream(aesKey.Decrypt(File.ReadAllBytes(_filePath))))
            {
                value = serializer.Deserialize(stream);
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }
}
