/*
 * Keeps one key string in a file named by the key id prefix under the storage path. The key is
 * encrypted with DPAPI for the current user, together with extra entropy kept in a sibling file
 * called entropy. GetKey returns the stored key or creates a random one when the file is missing.
 * GetKeyIfExplicitlySet returns null in that case, and InitKey overwrites the file with a
 * caller-supplied key. Each stored value has the form id:secret, every path reads or first creates
 * the same entropy file, and failures are rethrown as QwcException.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Garvovex.Connectors.WebPackage.Startup
{
    public class KeyProvider
    {
        private readonly string _keyIdPrefix;
        private readonly string _storagePath;
        private readonly IQwcLogger _logger;

        /// <summary>
        /// Entropy is 32 random bytes; a 256-byte key encodes to 344 Base64 characters (86 groups
        /// of 4).
        /// </summary>
        private static readonly int EntropySizeBytes = 32;
        private static readonly int KeySizeBytes = 256;

        public KeyProvider(string keyIdPrefix, string storagePath, IQwcLogger logger)
        {
            _keyIdPrefix = keyIdPrefix;
            _storagePath = storagePath;
            _logger = logger;
        }

        public void InitKey(string userSuppliedKey)
        {
            // The custom id appends "_custom" to the prefix, but the file path uses the plain
            // prefix, so a supplied key replaces any generated one in the same file.
            string keyIdPrefix = _keyIdPrefix + "_custom";
            try
            {
                string keyFilePath = Path.Combine(_storagePath, _keyIdPrefix);
                bool existing = File.Exists(keyFilePath);
                // A key file can only be unprotected with the entropy it was written with, so
                // replacing or removing the entropy file makes an existing key unreadable and
                // later reads throw instead of recreating it.
                var entropy = GetEntropy();

                string keyStr = keyIdPrefix + ":" + userSuppliedKey;

                byte[] dataBytes = Encoding.UTF8.GetBytes(keyStr);
                // CurrentUser scope means only the same Windows account can decrypt this file.
                byte[] data = ProtectedData.Protect(dataBytes, entropy, DataProtectionScope.CurrentUser);
                File.WriteAllBytes(keyFilePath, data);

                string existingStr = existing ? "Overwrote" : "Set";

                _logger.Info(this, existingStr + " key. New key id=" + keyIdPrefix + ".");
            }
            catch (Exception e)
            {
                throw new QwcException("Could not initialise custom key with id=" + keyIdPrefix + ".", e);
            }
        }

        public string GetKey()
        {
            bool autoCreate = true;
            return GetKeyInternal(autoCreate);
        }

        public string GetKeyIfExplicitlySet()
        {
            bool autoCreate = false;
            return GetKeyInternal(autoCreate);
        }

        private string GetKeyInternal(bool autoCreate)
        {
            try
            {
                string keyFilePath = Path.Combine(_storagePath, _keyIdPrefix);
                var entropy = GetEntropy();

                if (File.Exists(keyFilePath))
                {
                    return ReadKey(keyFilePath, entropy);
                }
                // A missing key file is the only case that autoCreate changes; an unreadable
                // existing file still throws.
                return autoCreate ? CreateKey(keyFilePath, entropy) : null;
            }
            catch (Exception e)
            {
                throw new QwcException("Could not get key with id prefix '" + _keyIdPrefix + "'", e);
            }
        }

        private static string ReadKey(string keyFilePath, byte[] entropy)
        {
            var data = File.ReadAllBytes(keyFilePath);
            byte[] keyBytes = ProtectedData.Unprotect(data, entropy, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(keyBytes);
        }

        private string CreateKey(string keyFilePath, byte[] entropy)
        {
            var keyBytes = new byte[KeySizeBytes];
            using (var rngCsp = RandomNumberGenerator.Create())
            {
                rngCsp.GetBytes(keyBytes);
            }
            // The generated id is the prefix, an underscore and a new GUID, so every created key
            // gets a distinct id.
            string keyId = string.Format("{0}_{1}", _keyIdPrefix, Guid.NewGuid());

            string keyStr = keyId + ":" + Convert.ToBase64String(keyBytes);

            byte[] keyStrBytes = Encoding.UTF8.GetBytes(keyStr);
            byte[] md = ProtectedData.Protect(keyStrBytes, entropy, DataProtectionScope.CurrentUser);
            File.WriteAllBytes(keyFilePath, md);

            _logger.Info(this, "Created key. New key id=" + keyId + ".");

            // Callers receive the whole id:Base64 text, not just the random bytes.
            return keyStr;
        }

        private byte[] GetEntropy()
        {
            string entropyFilePath = Path.Combine(_storagePath, "entropy");

            if (File.Exists(entropyFilePath))
            {
                return ReadEntropy(entropyFilePath);
            }

            _logger.Trace(this, "About to create entropy...");

            byte[] entropy = CreateEntropy(entropyFilePath);

            _logger.Trace(this, "Created entropy.");

            return entropy;
        }

        private static byte[] ReadEntropy(string entropyFilePath)
        {
            return File.ReadAllBytes(entropyFilePath);
        }

        private static byte[] CreateEntropy(string entropyFilePath)
        {
            var entropy = new byte[EntropySizeBytes];
            using (var rngCsp = RandomNumberGenerator.Create())
            {
                rngCsp.GetBytes(entropy);
            }

            // The entropy is written as plain bytes; its secrecy depends on the storage path's
            // file permissions.
            File.WriteAllBytes(entropyFilePath, entropy);

            return entropy;
        }
    }
}
