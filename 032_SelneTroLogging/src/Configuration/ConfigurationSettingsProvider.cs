using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using SelneTro.IO;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// Reads appSettings and connection strings from a shared config file. Every lookup returns the
    /// caller's default when the file is absent or the value is missing or invalid.
    /// </summary>
    public class ConfigurationSettingsProvider : IConfigurationSettingsProvider, IConnectionProvider
    {
        #region Constructor and Fields

        /// <summary>
        /// Creates a new instance of ConfigurationSettingsProvider, and tries to initialize 
        /// access to the GarvovexCentralizedLogging.config file.
        /// </summary>
        /// <param name="globalConfigPath">If this parameter is specified, the file at path <paramref name="globalConfigPath"/>
        /// will be used when reading the settings. If this parameter is not specified, a path
        /// to a file called GarvovexCentralizedLogging.config in the log folder
        /// will be constructed and used.</param>
        public ConfigurationSettingsProvider(string globalConfigPath = "")
        {
            ISystemFolderInformation systemFolderInformation = new SystemFolderInformation(new FileSystem());
            if (string.IsNullOrEmpty(globalConfigPath))
            {
                // With no path given, the settings file is looked for in the system log folder.
                globalConfigPath = Path.Combine(systemFolderInformation.GetLogFolder(), "GarvovexCentralizedLogging.config");
            }
            
            var configFileMap = new ExeConfigurationFileMap();
            // The path is passed through Uri and back so that a file URI or an escaped path
            // becomes a plain local path. A relative path throws UriFormatException here.
            var uri = new UriBuilder(new Uri(globalConfigPath));
            var path = Uri.UnescapeDataString(uri.Path);
            configFileMap.ExeConfigFilename = path;
            _loggingDllConfig = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);

            // If the file does not exist, the sections stay null, which makes every lookup return
            // its default.
            if (_loggingDllConfig.HasFile)
            {
                _appSettingsSection = _loggingDllConfig.AppSettings;
                _connectionStringsSection = _loggingDllConfig.ConnectionStrings;
            }
        }

        private readonly AppSettingsSection _appSettingsSection;
        private readonly ConnectionStringsSection _connectionStringsSection;
        private readonly System.Configuration.Configuration _loggingDllConfig;

        #endregion

        #region Interface implementations

        /// <summary>
        /// Returns a typed value from the GarvovexCentralizedLogging.config file.
        /// </summary>
        /// <typeparam name="T">The value will be converted to this type before returned.
        /// </typeparam>
        /// <param name="key">The key of the value under _appSettingsSection to read.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value of the found setting, or the default value if not found
        /// or if the conversion typed failed.</returns>
        public T GetConfigSetting<T>(string key, T defaultValue = default(T))
        {
            if (string.IsNullOrEmpty(key))
            {
                // This throws ArgumentNullException for an empty key as well as a null one.
                throw new ArgumentNullException(nameof(key));
            }

            if (_appSettingsSection == null)
            {
                return defaultValue;
            }

            try
            {
                // A missing key gives a null setting and a NullReferenceException, which the catch
                // turns into the default.
                var value = _appSettingsSection.Settings[key].Value;
                return ConvertSettingValue(string.IsNullOrEmpty(value) ? string.Empty : value, defaultValue);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        string IConnectionProvider.GetConnectionString(string key, string defaultValue)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            return GetConnString(key, defaultValue);
        }

        #endregion

        #region Implementation helpers

        private static T ConvertSettingValue<T>(string value, T defaultValueReceived)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValueReceived;
            }

            try
            {
                // Conversion uses the invariant culture, so "1.5" parses the same on every
                // machine. A failed conversion returns the default.
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValueReceived;
            }
        }

        // Try to get the connection string to the log database.
        private string GetConnString(string key, string defaultValueReceived)
        {
            if (_connectionStringsSection == null)
            {
                return defaultValueReceived;
            }

            try
            {
                var result = _connectionStringsSection.ConnectionStrings[key].ConnectionString;
                // An empty connection string is treated as missing.
                return string.IsNullOrEmpty(result)
                    ? defaultValueReceived
                    : result;
            }
            catch
            {
                return defaultValueReceived;
            }
        }

        #endregion
    }

    // ReSharper disable once MemberCanBePrivate.Global
    public class LogDbConnectionStringProperties : ILogDbConnectionStringProperties
    {
        public string ConnStrName { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }

        public LogDbConnectionStringProperties(string connStrName, string newUserId, string newPass, string newHost, string newPort, string database)
        {
            this.ConnStrName = connStrName;
            this.UserId = newUserId;
            this.Password = newPass;
            this.Host = newHost;
            this.Port = newPort;
            this.Database = database;
        }
    }

    /// Used to store the watcherparameters for file watcher. filePath for the directory to be watched and also file path for the file within the path.
    // ReSharper disable once MemberCanBePrivate.Global
    public class FileWatcherParameters
    {
        public FileWatcherParameters(string path, string filename)
        {
            this.Path = path;
            this.FileName = filename;
        }

        public string Path { get; private set; }
        public string FileName { get; private set; }
    }
}
