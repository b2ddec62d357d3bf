/*
 * Provides connector settings such as client id, secret and redirect URL. They come from a
 * ConnectorSettingsHelper loaded either from a file or from one of two embedded XML resources. The
 * private constructor forces creation through the three static factories, each of which passes the
 * encryptor's Decrypt method to the helper and logs where the settings came from. Lookups treat a
 * null or empty value as missing. Get and the client id, secret and redirect URL accessors then
 * throw, while GetOverride and AllowLocalHostAccess fall back to a default.
 */
using APIConnectorEngine;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class IntegratedConnectorSettings : IConnectorSettings
    {
        private readonly ConnectorSettingsHelper _connectorSettingsHelper;

        public static IntegratedConnectorSettings CreateQcsSettings(string filePath, IEncryptor encryptor, IQwcLogger logger)
        {
            var result = new IntegratedConnectorSettings(ConnectorSettingsHelper.CreateFromFile(filePath, encryptor.Decrypt, logger));
            logger.Info(typeof(IntegratedConnectorSettings), $"Created IntegratedConnectorSettings from file '{filePath}'.");
            return result;
        }

        public static IntegratedConnectorSettings CreateQSEoWSettings(IEncryptor encryptor, IQwcLogger logger)
        {
            // Reads the named resource from this assembly. CreateQSEoKSettings differs only in the
            // resource name it passes.
            var result = new IntegratedConnectorSettings(ConnectorSettingsHelper.CreateFromEmbeddedResource(typeof(IntegratedConnectorSettings).Assembly, "garvovex.connectors.webpackage.qwc.qseowconnectorsettings.xml", encryptor.Decrypt, logger));
            logger.Info(typeof(IntegratedConnectorSettings), $"Created IntegratedConnectorSettings from embedded resource.");
            return result;
        }

        public static IntegratedConnectorSettings CreateQSEoKSettings(IEncryptor encryptor, IQwcLogger logger)
        {
            var result = new IntegratedConnectorSettings(ConnectorSettingsHelper.CreateFromEmbeddedResource(typeof(IntegratedConnectorSettings).Assembly, "garvovex.connectors.webpackage.qwc.qseokconnectorsettings.xml", encryptor.Decrypt, logger));
            logger.Info(typeof(IntegratedConnectorSettings), $"Created IntegratedConnectorSettings from embedded resource.");
            return result;
        }

        private IntegratedConnectorSettings(ConnectorSettingsHelper connectorSettingsHelper)
        {
            _connectorSettingsHelper = connectorSettingsHelper;
        }

        public string Get(string connectorId, string key)
        {
            string connectorSetting = _connectorSettingsHelper.Get(connectorId, key);
            if (!string.IsNullOrEmpty(connectorSetting))
            {
                return connectorSetting;
            }
            // A key stored with an empty string is treated like a missing key and also throws.
            throw new QwcException($"Could not find setting with key '{key}' for connector '{connectorId}' (IntegratedConnectorSettings).");
        }

        /// <summary>
        /// Unlike Get, this never throws for a missing or empty value. For example, with no entry,
        /// GetOverride(id, key, "30") returns "30".
        /// </summary>
        public string GetOverride(string connectorId, string key, string defaultValue)
        {
            string connectorSetting = _connectorSettingsHelper.Get(connectorId, key);
            if (!string.IsNullOrEmpty(connectorSetting))
            {
                return connectorSetting;
            }
            return defaultValue;
        }

        public string GetClientId(string connectorId)
        {
            return Get(connectorId, ConnectorSettingsKeys.ClientId);
        }

        public string GetClientSecret(string connectorId)
        {
            return Get(connectorId, ConnectorSettingsKeys.ClientSecret);
        }

        public string GetRedirectUrl(string connectorId)
        {
            return Get(connectorId, ConnectorSettingsKeys.RedirectUrl);
        }

        public bool AllowLocalHostAccess(string connectorId)
        {
            var setting = _connectorSettingsHelper.Get(connectorId, ConnectorSettingsKeys.AllowLocalHostAccess);
            // A missing or empty value gives false. Otherwise the value is compared with "true"
            // through EXT_AreSameLetters.
            return !string.IsNullOrEmpty(setting) && setting.EXT_AreSameLetters("true", true);
        }
    }
}
