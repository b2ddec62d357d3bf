using System;
using System.Security.Cryptography;
using System.Text;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Implementation of <see cref="IEncryptor"/>, that:
    ///     - encrypts string values using AES GCM encryption
    ///     - returns base 64 string values
    ///     - returns strings in a standard format that can be easily parsed when decrypting.
    ///         This format is of the form: {keyId}:{value (base64)}.
    ///         Here, the delimiter used is ':'. Therefore, :'s are not allowed in the salt or encrypted value.
    ///     - is *compatible* with Garvovex Identity Providers
    /// </summary>
    public sealed class AesGcmEncryption : IEncryptor
    {
        private static readonly int KeyIndex = 0;
        private static readonly int ValueIndex = 1;
        /// <summary>
        /// 12-byte nonce and 16-byte tag; both sizes are also written into every packed value and
        /// checked on decrypt.
        /// </summary>
        private static readonly byte AesIvSize = 12;
        private static readonly byte GcmTagSize = 16;
        private static readonly string Algorithm = "AES/GCM/NOPADDING";

        private readonly string _keyId;
        private readonly byte[] _keyBytes;

        /// <summary>
        /// Expects "{keyId}:{key}"; unlike AesEncryption, the id and key are each trimmed before
        /// use.
        /// </summary>
        public AesGcmEncryption(string keyIdAndKey)
        {
            if (string.IsNullOrWhiteSpace(keyIdAndKey)) { throw new ArgumentException($"{nameof(keyIdAndKey)} cannot be empty."); }

            var parts = keyIdAndKey.Trim().Split(':');
            if (parts.Length != 2) { throw new ArgumentException($"{nameof(keyIdAndKey)} must have correct number of delimiters."); }

            if (string.IsNullOrWhiteSpace(parts[0])) { throw new ArgumentException($"key id cannot be empty."); }
            _keyId = parts[0].Trim();

            if (string.IsNullOrWhiteSpace(parts[1])) { throw new ArgumentException($"key cannot be empty."); }
            var key = parts[1].Trim();

            using (var sha256CryptoServiceProvider = new SHA256CryptoServiceProvider())
            {
                // SHA-256 of the key text gives a 32-byte AES-256 key whatever the key length.
                _keyBytes = sha256CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(key));
            } // using
        } // AesGcmEncryption()

        /// <summary>
        /// Encrypts into the string format expected by Garvovex Identity Providers,
        /// but with the *additional* requirement that this string be marked with the appropriate key id.
        /// </summary>
        public string Encrypt(string plainText)
        {
            if (plainText == null) { return null; }

            // A new random 12-byte nonce per call; reusing a nonce with the same key under GCM
            // would break its guarantees.
            var iv = new SecureRandom().GenerateSeed(AesIvSize);
            // The mac size is in bits: 16 bytes * 8 = 128.
            ICipherParameters key = CreateKeyParameters(_keyBytes, iv, GcmTagSize * 8);

            var encryptor = CipherUtilities.GetCipher(Algorithm);
            encryptor.Init(true, key);

            var plainBytes = Encoding.UTF8.GetBytes(plainText);
            // With GCM, DoFinal returns the cipher text with the 16-byte tag appended.
            var encryptedBytes = encryptor.DoFinal(plainBytes);

            return Pack(encryptedBytes, iv);
        }

        /// <summary>
        /// Decrypts from the string format expected from Garvovex Identity Providers,
        /// but with the *additional* requirement that this string expect the appropriate key id in the string.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            if (cipherText == null) { return null; }

            var (encryptedBytes, iv, tagSize) = Unpack(cipherText);
            ICipherParameters key = CreateKeyParameters(_keyBytes, iv, tagSize * 8);

            var decryptor = CipherUtilities.GetCipher(Algorithm);
            decryptor.Init(false, key);

            // DoFinal checks the tag and throws if the value or its nonce was altered or the key
            // differs.
            var decryptedBytes = decryptor.DoFinal(encryptedBytes);
            return Encoding.UTF8.GetString(decryptedBytes);
        }

        private ICipherParameters CreateKeyParameters(byte[] key, byte[] iv, int macSize)
        {
            return new AeadParameters(new KeyParameter(key), macSize, iv);
        }

        /// <summary>
        /// Layout before Base64: [ivSize][tagSize][iv][cipher text + tag]; e.g. 5 plain bytes give
        /// 1 + 1 + 12 + 21 = 35 bytes.
        /// </summary>
        private string Pack(byte[] encryptedBytes, byte[] iv)
        {
            // The two extra bytes record the IV size and tag size so Unpack can check them.
            var totalSize = 1 + 1 + iv.Length + encryptedBytes.Length; // add + 2 bytes for iv and tag size, respectively.

            var index = 0;
            var totalArray = new byte[totalSize];
            {
                totalArray[index] = AesIvSize;
                index++;
            }
            {
                totalArray[index] = GcmTagSize;
                index++;
            }
            {
                Array.Copy(iv, 0, totalArray, index, iv.Length);
                index += iv.Length;
            }
            {
                Array.Copy(encryptedBytes, 0, totalArray, index, encryptedBytes.Length);
            }

            return $"{_keyId}:{Convert.ToBase64String(totalArray)}";
        }

        /// <summary>
        /// Reverses Pack and returns the tag size read from the value; it is rejected unless it
        /// equals GcmTagSize.
        /// </summary>
        private (byte[] encryptedBytes, byte[] iv, byte tagSize) Unpack(string cipherText)
        {
            var parts = cipherText.Split(':');
            if (parts.Length != 2) { throw new FormatException($"{nameof(Decrypt)} expects value with correct number of delimiters."); }

            var keyId = parts[KeyIndex];
            if (string.IsNullOrWhiteSpace(keyId)) { throw new QwcException($"The value cannot be decrypted with this key. It does not contain a valid key id; this encryptor uses key id '{_keyId}'."); }

            if (keyId.Trim() != _keyId.Trim()) { throw new QwcException($"The value cannot be decrypted with this key. It was encrypted with key id '{keyId}', but this encryptor uses key id '{_keyId}'."); }

            // An empty value leaves totalArray empty, so the index read below throws
            // IndexOutOfRangeException.
            var totalArray = Convert.FromBase64String(parts[ValueIndex]);

            var index = 0;

            var totalIvSize = totalArray[index];
            index++;
            if(totalIvSize != AesIvSize) { throw new QwcException($"The value cannot be decrypted. IV size {totalIvSize} does not match."); }

            var totalTagSize = totalArray[index];
            index++;
            if (totalTagSize != GcmTagSize) { throw new QwcException($"The value cannot be decrypted. Tag size {totalTagSize} does not match."); }

            var iv = new byte[totalIvSize];
            Array.Copy(totalArray, index, iv, 0, totalIvSize);
            index += totalIvSize;

            // Everything after the header and IV is cipher text followed by its tag, which DoFinal
            // separates.
            var encryptedBytes = new byte[totalArray.Length - index];
            Array.Copy(totalArray, index, encryptedBytes, 0, encryptedBytes.Length);

            return (encryptedBytes, iv, totalTagSize);
        }
    } // AesGcmEncryption
} // APIConnectorEngine.Qwc
