/*
 * Reads a setting by key, with or without a default value, and lists the stored keys.
 */
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface ISettingsReader
    {
        object GetSetting(string key);

        IEnumerable<string> GetAllKeys();


        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        object GetSetting(string key, object defaultValue);

    }
}
