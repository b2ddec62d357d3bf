/*
 * Adds getting encrypted settings, with or without a default, and saving them, on top of ordinary
 * settings storage.
 */
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IEncryptedSettingsStorer : ISettingsStorer, ISettingsReader
    {
       object GetEncryptedSetting(String key);

       object GetEncryptedSetting(String key, object defaultValue);

       void SaveEncryptedSetting(String key,object obj);

    }
}
