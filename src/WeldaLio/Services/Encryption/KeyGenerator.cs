/*
 * Makes a fresh random AES key, 32 key bytes and 16 IV bytes, from the cryptographic random
 * generator.
 */
using System.Security.Cryptography;
using WeldaLio.Bo.Core;

namespace WeldaLio.Services.Encryption
{
    public class KeyGenerator
    {
        public SymmetricKey CreateAesKey()
        {
            return new SymmetricKey { Key = RandomNumberGenerator.GetBytes(32), IV = RandomNumberGenerator.GetBytes(16) };
        }
    }
}
