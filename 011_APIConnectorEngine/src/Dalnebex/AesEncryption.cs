using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Implementation of <see cref="IEncryptor"/>, that:
    ///     - encrypts string values using AES (Rijndael) CBC 256 bit encryption
    ///     - returns base 64 string values
    ///     - returns strings in a standard format that can be easily parsed when decrypting.
    ///         This format is of the form: {keyId}:{salt (base64 IV)}:{encrypted value (base64)}.
    ///         Here, the delimiter used is ':'. Therefore, :'s are not allowed in the salt or encrypted value.
    ///
    /// Note:
    ///     Please use a key to construct an instance that is at least 64 characters long.
    /// </summary>
    public sealed class AesEncryption : IEncryptor
    {
        private readonly string _keyId;
        /// <summary>
        /// Always 32 bytes, the SHA-256 of the UTF-8 key text, so any key length gives an AES-256
        /// key.
        /// </summary>
        private readonly byte[] _keyBytes;

        /// <summary>
        /// Field positions in the "{keyId}:{iv}:{value}" string that Decrypt splits on ':'.
        /// </summary>
        private static readonly int KeyIndex = 0;
        private static readonly int SaltIndex = 1;
        private static readonly int ValueIndex = 2;

        private static SymmetricAlgorithm Create()
        {
            return new AesCryptoServiceProvider();
        } // Create()

        /// <summary>
        /// Expects "{keyId}:{key}"; the whole input is trimmed, but the key id and key are stored
        /// as written between the colons.
        /// </summary>
        public AesEncryption(string keyIdAndKey)
        {
            if (string.IsNullOrWhiteSpace(keyIdAndKey)) { throw new ArgumentException($"{nameof(keyIdAndKey)} cannot be empty."); }

            var parts = keyIdAndKey.Trim().Split(':');
            // A key containing ':' gives more than two parts and is rejected, so neither the id
            // nor the key may contain a colon.
            if (parts.Length != 2) { throw new ArgumentException($"{nameof(keyIdAndKey)} must have correct number of delimiters."); }

            _keyId = parts[0];
            if (string.IsNullOrWhiteSpace(_keyId)) { throw new ArgumentException($"key id cannot be empty."); }

            var key = parts[1];
            if (string.IsNullOrWhiteSpace(key)) { throw new ArgumentException($"key cannot be empty."); }

            using (var sha256CryptoServiceProvider = new SHA256CryptoServiceProvider())
            {
                _keyBytes = sha256CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(key));
            } // using
        } // AESencryption

        public string Encrypt(string plainText)
        {
            if (plainText == null) { return null; }

            using (SymmetricAlgorithm algorithm = Create())
            {
                byte[] encryptedBytes = null;

                // A fresh random IV per call means the same plain text encrypts to a different
                // string each time; the IV travels in the output.
                algorithm.GenerateIV();
                var iv = algorithm.IV;

                using (var encryptor = algorithm.CreateEncryptor(_keyBytes, iv))
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                            // Writes the final padded block; without it the last partial block
                            // would be missing from the buffer read next.
                            cryptoStream.FlushFinalBlock();
                            encryptedBytes = memoryStream.ToArray();
                            memoryStream.Close();
                            cryptoStream.Close();
                        } // using
                    } // using
                } // using

                algorithm.Clear();

                // Base64 never produces ':', so the three parts split back cleanly; only the key
                // id must avoid colons.
                return $"{_keyId}:{Convert.ToBase64String(iv)}:{Convert.ToBase64String(encryptedBytes)}";
            } // using
        } // Encrypt()

        public string Decrypt(string cipherText)
        {
            if (cipherText == null) { return null; }

            var parts = cipherText.Split(':');
            if (parts.Length != 3) { throw new FormatException($"{nameof(Decrypt)} expects value with correct number of delimiters."); }

            var keyId = parts[KeyIndex];
            if (string.IsNullOrWhiteSpace(keyId)) { throw new QwcException($"The value cannot be decrypted with this key. It does not contain a valid key id; this encryptor uses key id '{_keyId}'."); }

            // Both ids are trimmed before comparing, so surrounding whitespace in the stored id
            // does not cause a mismatch.
            if (keyId.Trim() != _keyId.Trim()) { throw new QwcException($"The value cannot be decrypted with this key. It was encrypted with key id '{keyId}', but this encryptor uses key id '{_keyId}'."); }

            // Throws FormatException if either part is not valid Base64.
            var iv = Convert.FromBase64String(parts[SaltIndex]);
            var encryptedBytes = Convert.FromBase64String(parts[ValueIndex]);

            using (SymmetricAlgorithm algorithm = Create())
            {
                // Padded cipher text is never shorter than its plain text, so this buffer is large
                // enough.
                var plainTextBytes = new byte[encryptedBytes.Length];
                var plainTextSize = 0;

                using (var decryptor = algorithm.CreateDecryptor(_keyBytes, iv))
                {
                    using (var memoryStream = new MemoryStream(encryptedBytes))
                    {
                        using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            // Reads until the stream is exhausted; the total count, not the buffer length,
                            // bounds the text decoded below.
                            int read;
                            while ((read = cryptoStream.Read(plainTextBytes, plainTextSize, plainTextBytes.Length - plainTextSize)) > 0)
                            {
                                plainTextSize += read;
                            }
                            memoryStream.Close();
                            cryptoStream.Close();
                        } // using
                    } // using
                } // using

                algorithm.Clear();
                return Encoding.UTF8.GetString(plainTextBytes, 0, plainTextSize);
            } // using
        } // Decrypt()
    } // AesEncryption
} // APIConnectorEngine.Qwc
