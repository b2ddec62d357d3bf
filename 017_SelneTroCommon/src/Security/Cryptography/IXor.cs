/*
 * Combines the plain bytes with the key bytes by XOR and returns the resulting bytes.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public interface IXor
    {
        byte[] XorBytes(byte[] plainBytes, byte[] key);
    }
}
