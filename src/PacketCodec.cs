using System;
using System.IO;
using System.Linq;

using WeldaLio.Bo;

/// <summary>
/// A packet is the request type (int32), the version (16 bytes), the key length (int32), the key and
/// the body.
/// </summary>
internal static class PacketCodec
{
    private const int HeaderLength = 24;

    public static byte[] GetPacket(RequestType requestType, byte[] key, byte[] body, Guid version)
    {
        using (var stream = new MemoryStream())
        {
            var writer = new BinaryWriter(stream);
            writer.Write((int)requestType);
            writer.Write(version.ToByteArray());
            writer.Write(key.Length);
            writer.Write(key);
            writer.Write(body);

            return stream.ToArray();
        }
    }

    /// <summary>
    /// Returns false when the packet is short, of another request type, or its key length does not fit.
    /// </summary>
    public static bool GetParts(RequestType requestType, byte[] packet, out byte[] key, out byte[] body)
    {
        key = null;
        body = null;

        if (packet.Length < HeaderLength || BitConverter.ToInt32(packet, 0) != (int)requestType)
        {
            return false;
        }

        int keyLength = BitConverter.ToInt32(packet, 20);

        if (keyLength < 0 || keyLength > packet.Length - HeaderLength)
        {
            return false;
        }

        key = packet.Skip(HeaderLength).Take(keyLength).ToArray();
        body = packet.Skip(HeaderLength + keyLength).ToArray();

        return true;
    }
}
