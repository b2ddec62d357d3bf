/*
 * Opens the configuration file that belongs to the assembly this code is compiled into, not the
 * host process, once in the static constructor, and reports that file's path and whether it
 * exists.
 */
using System.Configuration;
using System.Reflection;
using System.IO;
using System;

namespace SelneTro.Logging.Utility
{
    public static class ConfigurationSettingsHelperUtility
    {
        private static readonly System.Configuration.Configuration LoggingDllConfig;
        private static readonly AppSettingsSection AppSettingsSection;
        private static readonly ConnectionStringsSection ConnectionStringsSection;

        public static bool LoggingDllConfigFileExists(out string configPath)
        {
            configPath = LoggingDllConfig.FilePath;
            return LoggingDllConfig.HasFile;
        }

        static ConfigurationSettingsHelperUtility()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);

            // OpenExeConfiguration is given the DLL's own path; UnescapeDataString turns URI
            // escapes such as %20 back into characters so that paths with spaces resolve.
            LoggingDllConfig = ConfigurationManager.OpenExeConfiguration(Uri.UnescapeDataString(uri.Path));
            AppSettingsSection = LoggingDllConfig.AppSettings;
            ConnectionStringsSection = LoggingDllConfig.ConnectionStrings;           
        }
    }
}
