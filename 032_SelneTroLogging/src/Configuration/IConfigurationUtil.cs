/*
 * Central settings surface for logging: configuration and log file paths, the configuration file
 * size limit, default per-facility settings, application and machine names, and switches for file,
 * centralized and message-id logging, with centralized buffer size, timeout, appender and remote
 * sink. It also builds names for base and custom appenders and loggers, and resolves per-facility
 * log file paths.
 */
using System.Collections.Generic;
using System.Configuration;

namespace SelneTro.Logging.Configuration
{
    public interface IConfigurationUtil
    {
        string AppenderPrefix { get; }
        long ConfigFileMaxSize { get; }
        string ConfigFileName { get; }
        string LogConfigPath { get; set; }
        string LogPath { get; set; }
        IDictionary<Facility, LogFacilityConfig> DefaultLogSettings { get; }
        string AppName { get; }
        string MachineName { get; }
        string LogFolderPath { get; set; }

        string GetBaseAppenderName(Facility facility);

        string GetBaseAppenderName(string customName);

        string CreateCustomAppenderName(Facility facility, string customAppenderName);

        string CreateLoggerName(Facility facility);
        string CreateLoggerName(Facility facility, string name);

        string GetLogFilePath(Facility facility);

        bool IsLoggingToFileEnabled { get; set; }
        bool IsCentralizedLoggingEnabled { get; set; }
        bool IsMessageIdEnabled { get; set; }

        int CentralizedLoggingBufferSize { get; set; }
        int CentralizedLoggingTimeout { get; set; }

        string CentralizedLoggingAppender { get; set; }
        string RemoteLoggingSink { get; set; }
    }
}
