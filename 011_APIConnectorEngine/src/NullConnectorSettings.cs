/*
 * Settings source that returns a fixed placeholder value for every connector and key, except for
 * the Facebook flow setting.
 */
using APIConnectorInterfaces;
using System;

namespace APIConnectorEngine
{
    class NullConnectorSettings : IConnectorSettings
    {
        public string Get(string connectorId, string key)
        {
            // For example, connector "Facebook_Page" with key "Flow" gets "TokenInRedirect". The
            // prefix match is case-sensitive, and a null connectorId throws.
            if (connectorId.StartsWith("Facebook") && key == "Flow")
            {
                return "TokenInRedirect";
            }
            else
            { 
                return "NullConnectorSettings_dummy_value";
            }
        }

        /// <summary>
        /// Ignores defaultValue, so callers always get the fixed value from Get.
        /// </summary>
        public string GetOverride(string connectorId, string key, string defaultValue)
        {
            return Get(connectorId, key);
        }

        public bool AllowLocalHostAccess(string connectorId)
        {
            return false;
        }

        public string GetClientId(string connectorId)
        {
            return Get(connectorId, "dummy");
        }

        public string GetClientSecret(string connectorId)
        {
            return Get(connectorId, "dummy");
        }

        public string GetRedirectUrl(string connectorId)
        {
            return Get(connectorId, "dummy");
        }
    }
}
