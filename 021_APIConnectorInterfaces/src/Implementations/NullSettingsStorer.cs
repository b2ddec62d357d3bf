/*
 * Settings store that keeps nothing: saves and deletes are dropped, and reads return fixed values
 * rather than anything saved.
 */
using System.Collections.Generic;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Implementations
{
    public class NullSettingsStorer : ISettingsStorer, ISettingsReader
    {
        /// <summary>
        /// Empty, so the strings every method builds for it are created and discarded.
        /// </summary>
        private void Log(string s)
        {
        }

        void ISettingsStorer.SaveSetting(string key, object obj)
        {
            Log("SaveSetting(" + key + ", " + obj + ")");
        }

        void ISettingsStorer.DeleteSetting(string key)
        {
            Log("DeleteSetting(" + key + ")");
        }

        void ISettingsStorer.DeleteAllSettings()
        {
            Log("DeleteAllSettings()");
        }

        object ISettingsReader.GetSetting(string key)
        {
            Log("GetSetting(" + key + ")");
            // An empty string for every key, including keys that were never saved.
            return "";
        }

        IEnumerable<string> ISettingsReader.GetAllKeys()
        {
            Log("GetAllKeys()");
            // Returns null rather than an empty sequence, so callers that enumerate the result
            // must check for null first.
            return null;
        }

        object ISettingsReader.GetSetting(string key, object defaultValue)
        {
            Log("GetSetting(" + key + ", " + defaultValue + ")");
            // Echoes the caller's default, since no setting is ever stored.
            return defaultValue;
        }
    }
}
