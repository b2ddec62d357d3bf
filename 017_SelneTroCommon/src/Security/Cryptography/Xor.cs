/*
 * XORs each input byte with the key byte at the same position modulo the key length, so the key
 * repeats. The output has the input's length, and the input is left unchanged.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public class Xor : IXor
    {
        public byte[] XorBytes(byte[] plainBytes, byte[] key)
        {
            var cipherBytes = new byte[plainBytes.Length];

            for (var i = 0; i < plainBytes.Length; ++i)
            {
                // With a 3-byte key, input byte 4 uses key[1]. An empty key makes the modulo throw
                // DivideByZeroException.
                cipherBytes[i] = (byte)(plainBytes[i] ^ key[i % key.Length]);
            }

            return cipherBytes;
        }
    }
}
