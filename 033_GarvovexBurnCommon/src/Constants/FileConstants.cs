/*
 * Path fragments and file names for setup files, meant to be joined to base folders such as
 * program data or local app data.
 */
namespace Garvovex.Burn.Common.Constants
{
    public static class FileConstants
    {
        /// <summary>
        /// Entries that start with a backslash can be appended directly to a folder path that has
        /// no trailing separator; entries without one, such as TestParams.dat, need the caller to
        /// add the separator.
        /// </summary>
        public static string PROGRAM_DATA_SELNETRO_FOLDER = "\\Garvovex\\Sense";
        public static string PROGRAM_DATA_CONFIGURATION_SUBDIR = "\\Garvovex\\Sense\\Installation";
        
        public static string LOCAL_APP_DATA_PROGRAMS_SENSE_SUBDIR = "\\Programs\\Garvovex\\Sense";

        public static string CONFIGURATION_FILE_NAME = "\\configuration.dat";

        public static string TEST_PARAMETERS_FILE_NAME = "TestParams.dat";
        public static string INSTALLINFO_FILE_NAME = "InstallInfo.dat";
        public static string HOST_CFG_FILE_NAME = "\\Host.cfg";
        public static string SERVICE_STARTUP_RESULTS_FILE_NAME = "\\ServiceStartupResults.dat";
        public static string POSTGRESQL_CONF_FILE_NAME = "postgresql.conf";
        public static string PG_HBA_CONF_FILE_NAME = "pg_hba.conf";
        public static string REPOSITORY_EXE_SUBPATH = "Repository\\Repository.exe";

        public static string POSTGRE_DATABASE_SUBDIR = "\\Garvovex\\Sense\\repository\\postgresql\\9.3";
        /// <summary>
        /// Relative to the install folder and ending in a backslash, so a program file name can be
        /// appended directly.
        /// </summary>
        public static string RELATIVE_POSTGRE_BIN_SUBDIR = "Repository\\PostgreSQL\\9.3\\bin\\";
        public static string CERTIFICATE_CLEANUP_RESULTS_FILE_NAME = "GarvovexCertificateCleanupResults.dat";
        public static string PROGRAMDATA_CLEANUP_RESULTS_FILE_NAME = "GarvovexProgramDataCleanupResults.dat";

        /// <summary>
        /// Bracketed names in Windows Installer formatted-string style, which the installer
        /// resolves to real folders.
        /// </summary>
        public static string LOCAL_APP_DATA_FOLDER = "[LocalAppDataFolder]";
        public static string PERSONAL_FOLDER = "[PersonalFolder]";
        public static string LICENSE_AGREEMENT_FILENAME = "\\License_Desktop.rtf";
        public static string COMMAND_LINE_HELP_FILENAME = "\\CommandLineHelp.rtf";
        public static string EXTENSION_BUNDLE_LICENSE_AGREEMENT_FILENAME = "\\ExtensionsLicense.rtf";
    }
}
