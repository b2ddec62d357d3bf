/*
 * Holds a secret as ciphertext bytes together with the ICryptoKey that encrypted them. Every
 * constructor leads to one of two: one encrypts a plaintext (an empty string when none is given),
 * and the other adopts existing ciphertext unchanged. StringRepresentation and SecretFromString
 * convert to and from Base64 for storage. Reencrypt decrypts with the held key and encrypts again
 * with the given key, or with the same key when none is given.
 */
using System;

namespace SelneTro.Common.Security.Cryptography
{
    public class EncryptedString : IEncryptedString
    {
        protected ICryptoKey CryptoKey { get; set; }

        public byte[] Bytes { get; protected set; }

        public EncryptedString(ISecuritySetup securitySetup)
            : this(securitySetup.SecretsCryptoKey, String.Empty) { }

        public EncryptedString(ISecuritySetup securitySetup, string plaintext)
            : this(securitySetup.SecretsCryptoKey, plaintext) { }

        public EncryptedString(ICryptoKey cryptoKey)
            : this(cryptoKey, String.Empty) { }

        public EncryptedString(ICryptoKey cryptoKey, string plaintext)
        {
            CryptoKey = cryptoKey;
            Bytes = cryptoKey.Encrypt(plaintext);
        }

        public EncryptedString(ISecuritySetup securitySetup, Byte[] ciphertext)
            : this(securitySetup.SecretsCryptoKey, ciphertext) { }

        public EncryptedString(ICryptoKey cryptoKey, Byte[] ciphertext)
        {
            CryptoKey = cryptoKey;
            // The array is kept by reference, not copied, so later changes the caller makes to it
            // show through Bytes.
            Bytes = ciphertext;
        }

        public string StringRepresentation()
        {
            return Convert.ToBase64String(Bytes);
        }

        public static IEncryptedString SecretFromString(ISecuritySetup securitySetup, string ciphertextBase64)
        {
            return SecretFromString(securitySetup.SecretsCryptoKey, ciphertextBase64);
        }

        public static IEncryptedString SecretFromString(ICryptoKey cryptoKey, string ciphertextBase64)
        {
            // FromBase64String throws FormatException on malformed text. Nothing is decrypted
            // here, so a wrong key only shows up when Decrypt is called.
            return new EncryptedString(cryptoKey, Convert.FromBase64String(ciphertextBase64));
        }

        public string Decrypt()
        {
            return CryptoKey.Decrypt(Bytes);
        }

        public IEncryptedString Reencrypt()
        {
            return Reencrypt(CryptoKey);
        }

        public IEncryptedString Reencrypt(ICryptoKey newCryptoKey)
        {
            // Returns a new instance and leaves this one, with its old key, unchanged.
            return new EncryptedString(newCryptoKey, Decrypt());
        }
    }
}
