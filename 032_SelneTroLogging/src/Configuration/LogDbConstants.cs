/*
 * Compile-time defaults and configuration key names for file, centralized and message-id logging.
 * Each key pairs by name with a DEFAULT_ value of matching type; for example,
 * CENTRALIZED_LOGGING_BUFFER_KEY pairs with 512.
 */
namespace SelneTro.Logging.Configuration
{
    public static class LogDbConstants
    {
        /// <summary>
        /// Const values are copied into calling assemblies at compile time, so changing one
        /// requires rebuilding those assemblies.
        /// </summary>
        public const bool DEFAULT_LOG_TO_FILE_ENABLED = true;
        public const bool DEFAULT_CENTRALIZED_LOGGING_ENABLED = false;
        public const string DEFAULT_CENTRALIZED_LOGGING_APPENDER = "SelneTro.Logging.log4net.Appender.QSRemotingAppender";
        public const string CENTRALIZED_LOGGING_CONFIG_FILENAME = "GarvovexCentralizedLogging.config";
        
        public const bool DEFAULT_MESSAGE_ID_ENABLED = false;
        public const bool DEFAULT_LOSSY_ENABLED = false;
        public const int DEFAULT_CENTRALIZED_LOGGING_BUFFER_SIZE = 512;
        /// <summary>
        /// The SECONDS suffix and the key CentralizedLoggingTimeoutSeconds give the unit, so 30
        /// means thirty seconds.
        /// </summary>
        public const int DEFAULT_CENTRALIZED_LOGGING_TIMEOUT_SECONDS = 30;

        public const string LOG_TO_FILE_ENABLED_KEY = "LoggingToFileEnabled";
        public const string CENTRALIZED_LOGGING_ENABLED_KEY = "CentralizedLoggingEnabled";
        public const string CENTRALIZED_LOGGING_APPENDER_KEY = "CentralizedLoggingAppender";
        public const string CENTRALIZED_LOGGING_BUFFER_KEY = "CentralizedLoggingBufferSize";
        public const string CENTRALIZED_LOGGING_TIMEOUT_KEY = "CentralizedLoggingTimeoutSeconds";
        public const string MESSAGE_ID_ENABLED_KEY = "MessageIdEnabled";

        public const string DEFAULT_CENTRALIZED_LOGGING_APPENDER_PREFIX = "GarvovexCentralizedLogging";

        public const string REMOTE_LOGGING_SINK_KEY = "GarvovexLoggingSink";
        public const string DEFAULT_REMOTE_LOGGING_SINK = "tcp://localhost:9090/GarvovexLoggingSink";
        public const bool DEFAULT_ONLY_FIX_PARTIAL_EVENT_DATA = false;
    }
}
