/*
 * Adapts a NameValueCollection to ISettingsReader through explicit interface members, so these
 * methods are reachable only through the interface.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Settings
{
    internal class NVCReader : ISettingsReader
    {
        private readonly NameValueCollection _nvc;

        internal NVCReader(NameValueCollection nvc)
        {
            _nvc = nvc;
        }

        /// <summary>
        /// Copies the keys into a new list, so later changes to the collection do not alter the
        /// returned sequence.
        /// </summary>
        IEnumerable<string> ISettingsReader.GetAllKeys()
        {
            var ret = new List<string>();
            foreach (string key in _nvc.Keys)
            {
                ret.Add(key);
            }

            return ret;
        }

        object ISettingsReader.GetSetting(string key)
        {
            return _nvc[key];
        }

        object ISettingsReader.GetSetting(string key, object defaultValue)
        {
            // An empty string counts as missing, so both an absent key and an empty value yield
            // defaultValue.
            string val = _nvc[key];
            if (!string.IsNullOrEmpty(val))
            {
                return val;
            }

            return defaultValue;
        }
    }
}
