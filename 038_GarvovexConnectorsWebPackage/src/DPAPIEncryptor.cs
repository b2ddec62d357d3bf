/*
 * Turns strings into Base64 DPAPI blobs and back, bound to the current Windows user and to the
 * entropy phrase, so Decrypt succeeds only for the same user and phrase that Encrypt used.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Garvovex.Connectors.WebPackage
{
    public class DPAPIEncryptor : IEncryptor
    {
        private readonly byte[] _additionalEntropy;

        public DPAPIEncryptor(string additionalEntropyPhrase)
        {
            _additionalEntropy = Encoding.UTF8.GetBytes(additionalEntropyPhrase);
        }

        public string Decrypt(string data)
        {
            // Input must be Base64 text as Encrypt produces, otherwise FromBase64String throws
            // FormatException before any decryption is tried.
            var plainBytes = ProtectedData.Unprotect(Convert.FromBase64String(data),
                _additionalEntropy,
                DataProtectionScope.CurrentUser);

            return Encoding.UTF8.GetString(plainBytes);
        }

        public string Encrypt(string data)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(data),
                _additionalEntropy,
                DataProtectionScope.CurrentUser));
        }
    }
}
