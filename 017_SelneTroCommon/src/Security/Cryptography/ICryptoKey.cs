/*
 * Encrypts and decrypts under an ICipherAlgorithm, from either a string or raw bytes, always
 * carrying the cipher text as a byte array.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public interface ICryptoKey
    {
        ICipherAlgorithm Algorithm { get; }

        byte[] Encrypt(string plaintext);

        byte[] EncryptFromBytes(byte[] plainBytes);

        string Decrypt(byte[] cipherBytes);

        byte[] DecryptToBytes(byte[] cipherBytes);
    }
}
