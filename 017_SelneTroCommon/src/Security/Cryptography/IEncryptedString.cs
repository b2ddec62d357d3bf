/*
 * Holds encrypted bytes that can be decrypted, re-encrypted under the current key or a new
 * ICryptoKey, or rendered as a string.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public interface IEncryptedString
    {
        byte[] Bytes { get; }

        string Decrypt();

        IEncryptedString Reencrypt();

        IEncryptedString Reencrypt(ICryptoKey newCryptoKey);

        string StringRepresentation();
    }
}
