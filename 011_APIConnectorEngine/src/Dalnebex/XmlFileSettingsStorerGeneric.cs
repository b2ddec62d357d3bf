/*
 * Stores key/value settings in one XML file serialized as ConfigSettings. Every read loads the
 * whole file, and every change rewrites it. Each public operation does its file access inside
 * RunLocked, which subclasses supply to control concurrent access. Lookups on loaded settings
 * happen after the lock is released. A missing file reads as empty settings.
 */
using APIConnectorEngine.Dalnebex.Settings;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;


namespace APIConnectorEngine.Dalnebex
{
    public abstract class XmlFileSettingsStorerGeneric : ISettingsStorer
    {
        protected readonly IQwcLogger Logger;

        protected readonly string SettingsFilePath;

        /// <summary>
        /// One serializer shared by all instances and used for both load and save.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(ConfigSettings));
        /// <summary>
        /// Entitize writes newlines in values as character entities, so they survive the round trip
        /// through the file.
        /// </summary>
        private static readonly XmlWriterSettings XML_WRITER_SETTINGS = new XmlWriterSettings()
        {
            NewLineHandling = NewLineHandling.Entitize,
            Indent = true
        };


        protected XmlFileSettingsStorerGeneric(string settingsFilePath, IQwcLogger logger)
        {
            if (string.IsNullOrEmpty(settingsFilePath))
            {
                // Null and empty paths are both rejected with ArgumentNullException.
                throw new ArgumentNullException(nameof(settingsFilePath));
            }

            SettingsFilePath = settingsFilePath;
            Logger = logger;

            Logger.Trace(this, "Creating XmlFileSettingsStorer for settings file '" + SettingsFilePath + "'");

            // The directory is created up front, so the first save can open the file for writing
            // inside it.
            var directory = new FileInfo(SettingsFilePath).DirectoryName;
            if (!Directory.Exists(directory))
            {
                Logger.Trace(this, "Creating directory " + directory);
                Directory.CreateDirectory(directory);
            }
        }


        private ConfigSettings LoadSettings()
        {
            if (!File.Exists(SettingsFilePath))
            {
                return new ConfigSettings();
            }

            using (var fileStreamForRead = File.OpenRead(SettingsFilePath))
            {
                var settings = ((ConfigSettings)_serializer.Deserialize(fileStreamForRead));
                // Guards against Deserialize returning null, so callers always get a usable
                // settings object.
                if (settings == null)
                {
                    return new ConfigSettings();
                }

                return settings;
            }
        }


        private void SaveSettings(ConfigSettings settings)
        {
            using (var fileStreamForWrite = File.OpenWrite(SettingsFilePath))
            using (var writer = XmlWriter.Create(fileStreamForWrite, XML_WRITER_SETTINGS))
            {
                // File.OpenWrite does not truncate, so the length is cleared before serializing;
                // otherwise bytes left from a longer old file would follow the new XML.
                fileStreamForWrite.SetLength(0);

                _serializer.Serialize(writer, settings);
            }
        }


        public void DeleteAllSettings()
        {
            RunLocked(() =>
            {
                if (File.Exists(SettingsFilePath))
                {
                    File.Delete(SettingsFilePath);
                }
            });
        }


        public void DeleteSetting(string key)
        {
            RunLocked(() =>
            {
                var settings = LoadSettings();
                // SingleOrDefault throws if the file holds the same key twice.
                var settingToDelete = settings.Settings.SingleOrDefault(s => s.Key == key);
                if (settingToDelete != null)
                {
                    settings.Settings.Remove(settingToDelete);
                    // The file is rewritten only when a setting was removed; deleting a missing
                    // key leaves it untouched.
                    SaveSettings(settings);
                }
            });
        }


        public void SaveSetting(string key, object obj)
        {
            RunLocked(() =>
            {
                var settings = LoadSettings();
                var existingOne = settings.Settings.SingleOrDefault(s => s.Key == key);
                if (existingOne == null)
                {
                    settings.Settings.Add(new Setting
                    {
                        Key = key,
                        Value = obj
                    });
                }
                else
                {
                    existingOne.Value = obj;
                }

                // Both adding and updating rewrite the whole file.
                SaveSettings(settings);
            });
        }


        public IEnumerable<string> GetAllKeys()
        {
            ConfigSettings settings = null;

            // The file is loaded under the lock, but the returned keys are enumerated later and
            // lazily from this loaded copy.
            RunLocked(() => { settings = LoadSettings(); });

            return settings.Settings.Select(s => s.Key);
        }


        public object GetSetting(string key, object defaultValue)
        {
            var setting = GetSetting(key);
            // A stored null value and a missing key both produce defaultValue.
            if (setting == null)
            {
                setting = defaultValue;
            }

            return setting;
        }


        public object GetSetting(string key)
        {
            ConfigSettings settings = null;
            RunLocked(() => { settings = LoadSettings(); });

            var existing = settings.Settings.SingleOrDefault(s => s.Key == key);

            return existing?.Value;
        }


        /// <summary>
        /// Every file access in this class goes through here; the subclass decides how access is
        /// serialized.
        /// </summary>
        protected abstract void RunLocked(Action action);
    }
}
