using System;
using System.Security.Cryptography;
using SelneTro.Logging.Utility;
using static System.Text.Encoding;

namespace SelneTro.Logging.Configuration
{

    /// <summary>
    /// Class which provides the connection if the logging is turned to centralized.
    /// </summary>
    public class QLogsConnectionStringProvider : IQLogsConnectionStringProvider
    {

        /// <summary>
        /// This is the real default id for the writer. However, currently due to our deployment we cannot rely on this value, and therefore we need the application logic to check if it is configured for a different user
        /// </summary>
        public const string DEFAULT_WRITER_USERID = "qlogs_writer";

        /// <summary>
        /// This is the real default id for the reader. However, currently due to our deployment we cannot rely on this value, and therefore we need the application logic to check if it is configured for a different user
        /// </summary>
        public const string DEFAULT_READER_USERID = "qlogs_reader";

        private readonly IConnectionProvider _connectionProvider;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public QLogsConnectionStringProvider()
        {
            // The connection provider is created once per instance and is reused for every
            // GetConnectionString call.
            _connectionProvider = new ConfigurationSettingsProvider("<settings-key-placeholder>");
           
        }

        /// <summary>
        /// Gets the connection string for the specified QLogsUser.
        /// </summary>
        /// <param name="user">The user for which the connection string is requested.</param>
        public string GetConnectionString(QLogsUser user)
        {
            try
            {
                // Any user value other than Reader falls back to the writer account.
                var userName = DEFAULT_WRITER_USERID;
                if (user == QLogsUser.Reader)
                {
                    userName = DEFAULT_READER_USERID;
                }
                var connString = _connectionProvider.GetConnectionString(userName, null);
                // A null or empty connection string returns null here and is never encrypted.
                if (string.IsNullOrEmpty(connString))
                {
                    return null;
                }
                // The string is encoded as UTF-16, protected with LocalMachine scope and no
                // entropy, then Base64 encoded. It can only be decrypted on this machine, passing
                // null entropy.
                return System.Convert.ToBase64String(ProtectedData.Protect(Unicode.GetBytes(connString), null, DataProtectionScope.LocalMachine));
            }
            catch (Exception)
            {
                // Any failure, including lookup or encryption, is reported to the caller only as
                // null.
                return null;
            }
        }
    }
}
