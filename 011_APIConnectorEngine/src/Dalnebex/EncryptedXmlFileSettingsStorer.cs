using System;
using System.Collections.Generic;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System.IO;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// This class saves settings to the XML file given by filePath. Values
    /// stored through the encrypted-setting methods are kept in an encrypted form.
    /// </summary>
    public sealed class EncryptedXmlFileSettingsStorer : IEncryptedSettingsStorer
    {
        /// <summary>List of file paths to which a settings store has been created</summary>
        private static readonly List<string> _filePathsInUse = new List<string>();

        /// <summary>Wrapped storer that handles logic of, reading and writing XML file</summary>
        private readonly ISettingsStorer _wrappedSettingsStorer;

        /// <summary>Logger</summary>
        private readonly IQwcLogger _logger;

        /// <summary>
        /// Creates a settings storer for the given file. Only a single instance
        /// may be created for each file path.
        /// </summary>
        /// <param name="filePath">Full path with filename.</param>
        /// <param name="logger">Logger.</param>
        public static IEncryptedSettingsStorer Create(string filePath, IQwcLogger logger)
        {
            return Create(filePath, logger, false);
        }

        #region For Testing
        /// <summary>
        /// Creates a <see cref="EncryptedXmlFileSettingsStorer"/> specifically for testing, hence doesn't
        /// throw when a storer has already been created for the same path.
        /// </summary>
        /// <param name="filePath">Full path with filename.</param>
        /// <param name="logger">Logger.</param>
        /// <returns></returns>
        public static IEncryptedSettingsStorer CreateForTest(string filePath, IQwcLogger logger)
        {
            return Create(filePath, logger, true);
        }
        #endregion //For Testing

        /// <summary>
        /// The in-use list only grows, so a path can never be created a second time outside tests,
        /// even after the first storer is gone.
        /// </summary>
        private static IEncryptedSettingsStorer Create(string filePath, IQwcLogger logger, bool forTest)
        {
            // Paths are compared as exact strings, so different spellings of the same file are not
            // detected as duplicates.
            if (!forTest && _filePathsInUse.Contains(filePath))
            {
                throw new InvalidOperationException(string.Format(
                    "Already created a {0} for path={1}", typeof(EncryptedXmlFileSettingsStorer).Name, filePath));
            }

            // Test creations are recorded too, so a later non-test Create for the same path
            // throws.
            _filePathsInUse.Add(filePath);
            // The containing folder must exist before the wrapped storer touches the file.
            string dirName = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            var wrappedStore = new XmlFileSettingsStorerWithMutex(filePath, logger);
            logger.Trace(typeof(EncryptedXmlFileSettingsStorer).Name,
                string.Format("{0} created, path={1}", wrappedStore.GetType().Name, filePath));

            return new EncryptedXmlFileSettingsStorer(wrappedStore, logger);
        }

        /// <summary> Lock guarding access to the wrapped storer </summary>
        private readonly object _lock = new object();

        private EncryptedXmlFileSettingsStorer(ISettingsStorer wrappedSettingsStorer, IQwcLogger logger)
        {
            _wrappedSettingsStorer = wrappedSettingsStorer;
            _logger = logger;
        }

        /// <inherit />
        public object GetSetting(string key)
        {
            // Every call, plain or encrypted, takes the same lock so reads and writes through this
            // instance never interleave.
            lock (_lock)
            {
                return _wrappedSettingsStorer.GetSetting(key);
            }
        }

        public IEnumerable<string> GetAllKeys()
        {
            lock (_lock)
            {
                return _wrappedSettingsStorer.GetAllKeys();
            }
        }

        /// <inherit />
        public object GetSetting(string key, object defaultValue)
        {
            lock (_lock)
            {
                return _wrappedSettingsStorer.GetSetting(key, defaultValue);
            }
        }

        /// <inherit />
        public void SaveSetting(string key, object obj)
        {
            lock (_lock)
            {
                _wrappedSettingsStorer.SaveSetting(key, obj);
            }
        }

        /// <inherit />
        public void DeleteSetting(string key)
        {
            lock (_lock)
            {
                _wrappedSettingsStorer.DeleteSetting(key);
            }
        }

        /// <inherit />
        public void DeleteAllSettings()
        {
            lock (_lock)
            {
                _wrappedSettingsStorer.DeleteAllSettings();
            }
        }

        /// <inherit />
        public object GetEncryptedSetting(string key)
        {
            lock (_lock)
            {
                object o = _wrappedSettingsStorer.GetSetting(key);
                return o == null ? null : QwcHelpers.MasterDecrypt(o.ToString());
            }
        }

        /// <inherit />
        public object GetEncryptedSetting(string key, object defaultValue)
        {
            lock (_lock)
            {
                // The default value is passed through MasterDecrypt as well, so callers must
                // supply it in encrypted form or get a decryption of plain text.
                object o = _wrappedSettingsStorer.GetSetting(key, defaultValue);
                return o == null ? null : QwcHelpers.MasterDecrypt(o.ToString());
            }
        }

        /// <inherit />
        public void SaveEncryptedSetting(string key, object value)
        {
            lock (_lock)
            {
                // A null value is saved as null rather than encrypted, and reads of a null setting
                // return null without decrypting.
                string encValue = null;
                if (value != null)
                {
                    encValue = QwcHelpers.MasterEncrypt(value.ToString());
                }

                _wrappedSettingsStorer.SaveSetting(key, encValue);
            }
        }
    }
}
