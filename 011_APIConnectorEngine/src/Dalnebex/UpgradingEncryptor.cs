/*
 * Encrypts with the primary encryptor and tries it first for decryption. When the primary throws,
 * it falls back to a second decryptor, so data the primary cannot read may still be recovered.
 * Encrypt uses only the primary, so new output is always in its format.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;


namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// A decryptor which can fallback to a different decryptor (e.g. to ease the upgrade from an older version).
    /// </summary>
    public sealed class UpgradingEncryptor : IEncryptor
    {
        private readonly IDecrypt _fallbackDecryptor;

        private readonly IEncryptor _encryptor;

        private readonly IQwcLogger _logger;


        public UpgradingEncryptor(IDecrypt fallbackDecryptor, IEncryptor primary, IQwcLogger logger = null)
        {
            _fallbackDecryptor = fallbackDecryptor;
            _encryptor = primary;
            // The logger is optional; every log call uses ?., so a null logger just turns tracing
            // off.
            _logger = logger;
        }


        public string Encrypt(string data)
        {
            return _encryptor.Encrypt(data);
        }


        public string Decrypt(string data)
        {
            try
            {
                return _encryptor.Decrypt(data);
            }
            catch (Exception e)
            {
                // Only the message is traced here; the exception itself is kept for rethrowing if
                // the fallback also fails.
                _logger?.Trace(this, "Decryption failed: " + e.Message);

                try
                {
                    string fallbackResult = _fallbackDecryptor.Decrypt(data);
                    _logger?.Trace(this, "Fallback decryption succeeded");
                    return fallbackResult;
                }
                catch (Exception fallbackException)
                {
                    _logger?.Trace(this, "Fallback decryption failed: " + fallbackException.Message);
                    // When both decryptors fail, the primary's exception is rethrown and the
                    // fallback's exception is only traced.
                    throw e;
                }
            }
        }
    }
}
