/*
 * Keeps settings as objects in a per-instance dictionary, so nothing is persisted and each
 * instance starts empty. Every operation writes a trace message, guarded by a level check so the
 * message is built only when trace output is on. Saving an existing key overwrites it, and
 * deleting a missing key does nothing.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System.Collections.Generic;
using ConnectorLogLevel = APIConnectorInterfaces.eLogLevel;

namespace Garvovex.Connectors.WebPackage.QWC.Services
{
    public class InMemorySettingsStorer : ISettingsStorer, ISettingsReader
    {
        private readonly IQwcLogger _logger;
        /// <summary>
        /// A plain Dictionary with no locking. A null key makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        private readonly IDictionary<string, object> _settings = new Dictionary<string, object>();

        public InMemorySettingsStorer(IQwcLogger logger)
        {
            _logger = logger;
        }

        public void DeleteAllSettings()
        {
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, "DeleteAllSettings called");
            }
            _settings.Clear();
        }

        public void DeleteSetting(string key)
        {
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, $"DeleteSetting called with key={key}", AdditionalInfo.FromKeyValuePairArray("key", key));
            }
            if (_settings.ContainsKey(key))
            {
                if (_logger.Level <= ConnectorLogLevel.TRACE)
                {
                    _logger.Trace(this, $"DeleteSetting removing key={key}", AdditionalInfo.FromKeyValuePairArray("key", key));
                }
                _settings.Remove(key);
            }
        }

        public IEnumerable<string> GetAllKeys()
        {
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, "GetAllKeys called");
            }
            // Returns the live key collection, not a copy. Later saves and deletes show through
            // it, and changing the dictionary while enumerating it throws
            // InvalidOperationException.
            return _settings.Keys;
        }

        public object GetSetting(string key)
        {
            // A missing key returns null, the same as a key saved with a null value.
            var result = _settings.ContainsKey(key) ?_settings[key] : null;
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, $"GetSetting called with key={key}", AdditionalInfo.FromKeyValuePairArray("key", key));
            }
            return result;
        }

        public object GetSetting(string key, object defaultValue)
        {
            // A key saved with null returns null here, not defaultValue. defaultValue is used only
            // when the key is absent.
            var result = _settings.ContainsKey(key) ? _settings[key] : defaultValue;
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, $"GetSetting called with key={key}", AdditionalInfo.FromKeyValuePairArray("key", key));
            }
            return result;
        }

        public void SaveSetting(string key, object obj)
        {
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, $"SaveSetting called with key={key}", AdditionalInfo.FromKeyValuePairArray("key", key));
            }
            _settings[key] = obj;
        }
    }
}
