/*
 * Holds the database connection, directory, cluster and logging settings for shared persistence.
 * Every password exists both as a plain string and as a SecureString, and this class does not keep
 * the two in step. The constructor fills in only the database host and port. A private flag marks
 * a logging-only setup; it can be set but never cleared.
 */
using System.Security;

namespace Garvovex.Burn.Common.Sense.Config.SharedPersistence
{
    public class SharedPersistenceConfiguration
    {
        public string DbUserName { get; set; }

        public SecureString DbUserPasswordSecure { get; set; }

        /// <summary>
        /// Plain-text copy next to DbUserPasswordSecure; setting one does not change the other.
        /// </summary>
        public string DbUserPassword { get; set; }

        public string DbHost { get; set; }

        /// <summary>
        /// Starts at DefaultPort, while QLogsPort starts at 0 because the constructor does not
        /// touch it.
        /// </summary>
        public int DbPort { get; set; }

        public string DbSslMode { get; set; }

        public string RootDir { get; set; }

        public string AppsDir { get; set; }

        public string StaticContentRootDir { get; set; }

        public string ArchivedLogsDir { get; set; }

        public bool CreateCluster { get; set; }

        public bool JoinCluster { get; set; }

        public bool InstallLocalDb { get; set; }

        public bool ConfigureDbListener { get; set; }

        public string ListenAddresses { get; set; }

        public string IpRange { get; set; }

        /// <summary>
        /// Kept as a string, unlike the int ports.
        /// </summary>
        public string MaxConnections { get; set; }

        public bool ConfigureLogging { get; set; }

        public bool SetupLocalLoggingDb { get; set; }

        /// <summary>
        /// The QLogs passwords follow the same split as the database password: a plain string here
        /// and a SecureString below, set separately.
        /// </summary>
        public string QLogsWriterPassword { get; set; }

        public string QLogsReaderPassword { get; set; }

        public SecureString QLogsWriterPasswordSecure { get; set; }

        public SecureString QLogsReaderPasswordSecure { get; set; }

        public string QLogsHostname { get; set; }

        public int QLogsPort { get; set; }

        private const string DefaultHost = "localhost";
        private const int DefaultPort = 4432;

        /// <summary>
        /// Key names for the settings. The text of a key need not equal its property's name, so
        /// match keys by these constants.
        /// </summary>
        public const string DbUserNameString = "DbUserName";
        public const string DbUserPasswordString = "DBUserPassword";
        public const string DbHostString = "DbHost";
        public const string DbPortString = "DbPost";
        public const string RootDirString = "RootDir";
        public const string StaticContentRootDirString = "StaticContentRootDir";
        public const string ArchivedLogsDirString = "ArchivedLogsDir";
        public const string AppsRootDirString = "AppsDir";
        public const string ListenAddressesString = "ListenAddresses";
        public const string IpRangeString = "IpRange";
        public const string MaxConnectionsString = "MaxConnections";
        public const string QLogsWriterPasswordString = "QLogsWriterPassword";
        public const string QLogsReaderPasswordString = "QLogsReaderPassword";
        public const string QLogsHostnameString = "QLogsHostname";
        public const string QLogsPortString = "QLogsPort";

        /// <summary>
        /// Starts false and can only be switched to true through SetLoggingOnly.
        /// </summary>
        private bool _justLogging;

        /// <summary>
        /// Only DbHost and DbPort get defaults; every other string and SecureString starts null and
        /// every bool starts false.
        /// </summary>
        public SharedPersistenceConfiguration()
        {
            DbHost = DefaultHost;
            DbPort = DefaultPort;
        }

        public bool IsLoggingOnly()
        {
            return _justLogging;
        }

        public void SetLoggingOnly()
        {
            _justLogging = true;
        }

    }
}
