/*
 * Adds saving a setting, deleting one, and deleting all to ISettingsReader.
 */
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface ISettingsStorer : ISettingsReader
    {
        void SaveSetting(String key, object obj);

        void DeleteSetting(string key);

        void DeleteAllSettings();
    }
}
