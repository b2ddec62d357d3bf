/*
 * Holds key/value settings in a list that is searched linearly, with case-sensitive ordinal key
 * matching. The indexer adds a key the first time it is set and updates it afterwards.
 */
using System.Collections.Generic;

namespace APIConnectorEngine.Dalnebex.Settings
{
    public class Setting
    {
        public string Key;
        public object Value;
    }

    public class ConfigSettings
    {
        public readonly List<Setting> Settings = new List<Setting>();

        internal bool ContainsKey(string k)
        {
            return Settings.Find(a => a.Key == k) != null;
        }

        /// <summary>
        /// Getting a missing key returns null, the same as a key stored with a null value; use
        /// ContainsKey to tell the two apart.
        /// </summary>
        public object this[string key]
        {
            get
            {
                var setting = Settings.Find(a => a.Key == key);
                return setting?.Value;
            }

            set
            {
                var setting = Settings.Find(a => a.Key == key);
                if (setting == null)
                {
                    Settings.Add(new Setting {Key = key, Value = value});
                }
                else
                {
                    setting.Value = value;
                }
            }
        }
    }
}
