using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelneTro.IO;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// Class holding configuration specifics to logging.
    /// </summary>
    public class ConfigurationUtil : IConfigurationUtil
    {
        /// <summary>
        /// This one lock guards every mutable setting below. Each get or set is atomic on its own,
        /// but reading two properties gives no consistent snapshot.
        /// </summary>
        private readonly object _syncRoot = new object();

        private readonly ISystemFolderInformation _systemFolderInformation;

        private readonly string _appName;

        /// <summary>
        /// Joins logger and custom appender names, for example "Audit.MyApp".
        /// </summary>
        private const string DELIMITER = ".";

        /// <summary>
        /// Prefix used for easier building of the base appender name.
        /// </summary>
        private const string APPEND_PREFIX = "$QS_Appender";

        /// <summary>
        /// Maximum local config file size.
        /// </summary>
        private const long LOCAL_CONFIG_FILE_MAX_SIZE = 1048576;

        /// <summary>
        /// Name of the local log configuration file
        /// </summary>
        private const string LOCAL_CONFIG_FILE_NAME = "LocalLogConfig.xml";

        /// <summary>
        /// Default log file maximum size in kB.
        /// </summary>
        private const long LOG_FILE_DEFAULT_MAX_SIZE = 8192;

        /// <summary>
        /// default log file maximum time in minutes.
        /// </summary>
        private const long LOG_FILE_DEFAULT_MAX_TIME = 720;

        /// <summary>
        /// default sequence limit.
        /// </summary>
        private const long DEFAULT_SEQUENCE_LIMIT = 2147483647;

        /// <summary>
        /// Default maximum length of a message.
        /// </summary>
        private const int DEFAULT_MESSAGE_LENGTH = 1000000;

        /// <summary>
        /// Default log level for file logger.
        /// </summary>
        private const QSLogLevel DEFAULT_LOG_LEVEL = QSLogLevel.Info;

        /// <summary>
        /// This is a shared template that is never handed out directly. The constructor clones it
        /// per facility, so per-facility changes do not leak into other facilities.
        /// </summary>
        private static readonly LogFacilityConfig _defaultFacilityConfig = new LogFacilityConfig
        {
            AddChecksum = false, MaxFileSize = LOG_FILE_DEFAULT_MAX_SIZE, MaxFileTime = LOG_FILE_DEFAULT_MAX_TIME,
            SequenceLimit = DEFAULT_SEQUENCE_LIMIT, MaxMessageLength = DEFAULT_MESSAGE_LENGTH,
            Threshold = DEFAULT_LOG_LEVEL,
            HasExceptionColumn = true,
            IsProductionLog = false,
            IsProductionAuditLog = false
        };

        private readonly IDictionary<Facility, LogFacilityConfig> _defaultLogSettings;

        private string _connectionString;

        private string _dbProvider;

        private bool _isLoggingToFileEnabled;

        private bool _isCentralizedLoggingEnabled;

        private bool _isMessageIdEnabled;

        private int _centralizedLoggingBufferSize;

        private int _centralizedLoggingTimeout;

        private string _centralizedLoggingAppender;

        private string _remoteLoggingSink;

        /// <summary>
        /// Facilities listed here get AddChecksum true. All other facilities get false.
        /// </summary>
        private static readonly IEnumerable<Facility> _facilitiesWithChecksum = new List<Facility>
        {
            Facility.Audit, Facility.License, Facility.QixCounter, Facility.AuditSecurity
        };

        /// <summary>
        /// This list is inverted: facilities listed here get HasExceptionColumn false.
        /// </summary>
        private static readonly IEnumerable<Facility> _facilitiesWithoutExceptionColumn = new List<Facility>
        {
            Facility.Audit, Facility.License, Facility.ManagementConsole,
            Facility.Performance, Facility.AuditActivity, Facility.AuditSecurity, Facility.Service, Facility.QixCounter
        };

        private static readonly IEnumerable<Facility> _facilitiesProduction = new List<Facility>
        {
            Facility.AuditActivity, Facility.AuditSecurity, Facility.Service
        };

        /// <summary>
        /// Every production audit facility is also in the production list.
        /// </summary>
        private static readonly IEnumerable<Facility> _facilitiesProductionAudit = new List<Facility>
        {
            Facility.AuditActivity, Facility.AuditSecurity
        };

        /// <summary>
        /// Facilities missing from this map write directly into LogPath, with no subfolder.
        /// </summary>
        private static readonly IDictionary<Facility, string> _facilitiesWithSubFolder =
            new Dictionary<Facility, string>
            {
                {Facility.Application, "Trace"},
                {Facility.Audit, "Trace"},
                {Facility.License, "Trace"},
                {Facility.ManagementConsole, "Trace"},
                {Facility.Performance, "Trace"},
                {Facility.QixPerformance, "Trace"},
                {Facility.HttpTraffic, "Trace"},
                {Facility.ExternalServices, "Trace"},
                {Facility.Script, "Trace"},
                {Facility.Security, "Trace"},
                {Facility.Session, "Trace"},
                {Facility.SSE, "Trace"},
                {Facility.Synchronization, "Trace"},
                {Facility.System, "Trace"},
                {Facility.Traffic, "Trace"},
                {Facility.UserManagement, "Trace"},
                {Facility.TaskExecution, "Trace"},
                {Facility.Automation, "Trace"},
                {Facility.RuleAudit, "Trace"},
                {Facility.RuleFilterAudit, "Trace"},
                {Facility.AuditActivity, "Audit"},
                {Facility.AuditSecurity, "Audit"},
                {Facility.QixCounter, "Audit"},
                {Facility.Service, "System"}
            };

        /// <summary>Initializes a new instance of the <see cref="ConfigurationUtil" /> class.</summary>
        public ConfigurationUtil(ISystemFolderInformation systemFolderInformation, string customAppName = "")
        {
            _systemFolderInformation = systemFolderInformation;
            // A null or empty customAppName falls back to the name derived from the base
            // directory.
            _appName = string.IsNullOrEmpty(customAppName) ? GetApplicationName() : customAppName;
            // LogPath is the log folder plus the app name. LogFolderPath below is the bare log
            // folder.
            _logPath = Path.Combine(_systemFolderInformation.GetLogFolder(), _appName);
            _machineName = Environment.MachineName;
            _configPath = Path.Combine(_systemFolderInformation.GetSystemRootFolder(), _appName);
            _logFolderPath = _systemFolderInformation.GetLogFolder();
            _defaultLogSettings = new Dictionary<Facility, LogFacilityConfig>();

            // One entry is made per enum value. SetConfiguration rejects any dictionary that lacks
            // a facility, so this must cover the whole enum.
            foreach (Facility facility in Enum.GetValues(typeof(Facility)).Cast<Facility>())
            {
                // Each facility needs its own clone. Sharing the template would let one facility's
                // edits change every other facility.
                var config = _defaultFacilityConfig.Clone();

                config.AddChecksum = ShouldSetupHaveChecksum(facility);
                config.HasExceptionColumn = ShouldHaveExceptionColumn(facility);
                config.IsProductionLog = IsProductionLog(facility);
                config.IsProductionAuditLog = IsProductionAuditLog(facility);

                // Production facilities are switched off only when the flag is false. The flag is
                // a constant true, so the defaults keep Info.
                if (!ProductionCommonLogIsEnabled && config.IsProductionLog)
                {
                    config.Threshold = QSLogLevel.Off;
                }

                _defaultLogSettings.Add(facility, config);
            }
        }

        /// <summary>Gets a value indicating whether production logs are enabled.</summary>
        public static bool ProductionCommonLogIsEnabled => true;

        /// <summary>Gets the application name.</summary>
        public string AppName => _appName;

        /// <summary>Gets the maximum configuration file size.</summary>
        public long ConfigFileMaxSize => LOCAL_CONFIG_FILE_MAX_SIZE;

        /// <summary>Gets the name of the configuration file.</summary>
        public string ConfigFileName => LOCAL_CONFIG_FILE_NAME;

        private string _configPath;

        private string _logPath;

        /// <summary>
        /// The machine name is captured once at construction and does not follow later renames.
        /// </summary>
        private readonly string _machineName;

        private string _logFolderPath;

        /// <summary>Gets or sets the log configuration directory path.</summary>
        public string LogConfigPath
        {
            get
            {
                lock (_syncRoot)
                {
                    return _configPath;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _configPath = value;
                }
            }
        }

        /// <summary>Gets or sets the log directory path.</summary>
        public string LogPath
        {
            get
            {
                lock (_syncRoot)
                {
                    return _logPath;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _logPath = value;
                }
            }
        }

        /// <summary>Gets the machine name.</summary>
        public string MachineName => _machineName;

        /// <summary>Gets or sets the log folder path.</summary>
        public string LogFolderPath
        {
            get
            {
                lock (_syncRoot)
                {
                    return _logFolderPath;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _logFolderPath = value;
                }
            }
        }

        /// <summary>Gets or sets the database connection string.</summary>
        public string DbConnectionString
        {
            get
            {
                lock (_syncRoot)
                {
                    return _connectionString;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _connectionString = value;
                }
            }
        }

        /// <summary>Gets or sets the database provider.</summary>
        public string DbProvider
        {
            get
            {
                lock (_syncRoot)
                {
                    return _dbProvider;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _dbProvider = value;
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether logging to file is enabled.</summary>
        public bool IsLoggingToFileEnabled
        {
            get
            {
                lock (_syncRoot)
                {
                    return _isLoggingToFileEnabled;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _isLoggingToFileEnabled = value;
                }
            }
        }

        /// <summary>Gets a value indicating whether message id is enabled.</summary>
        public bool IsMessageIdEnabled
        {
            get
            {
                lock (_syncRoot)
                {   
                    return _isMessageIdEnabled;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _isMessageIdEnabled = value;
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether centralized logging is enabled.</summary>
        public bool IsCentralizedLoggingEnabled
        {
            get
            {
                lock (_syncRoot)
                {
                    return _isCentralizedLoggingEnabled;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _isCentralizedLoggingEnabled = value;
                }
            }
        }

        /// <summary>Gets or sets the size of the buffer for centralized logging.</summary>
        public int CentralizedLoggingBufferSize
        {
            get
            {
                lock (_syncRoot)
                {
                    return _centralizedLoggingBufferSize;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _centralizedLoggingBufferSize = value;
                }
            }
        }

        /// <summary>Gets or sets the timeout for centralized logging.</summary>
        public int CentralizedLoggingTimeout
        {
            get
            {
                lock (_syncRoot)
                {
                    return _centralizedLoggingTimeout;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _centralizedLoggingTimeout = value;
                }
            }
        }

        /// <summary>Gets or sets the centralized logging appender.</summary>
        public string CentralizedLoggingAppender
        {
            get
            {
                lock (_syncRoot)
                {
                    return _centralizedLoggingAppender;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _centralizedLoggingAppender = value;
                }
            }
        }

        /// <summary>Gets or sets the remote logging sink endpoint.</summary>
        public string RemoteLoggingSink
        {
            get
            {
                lock (_syncRoot)
                {
                    return _remoteLoggingSink;
                }
            }
            set
            {
                lock (_syncRoot)
                {
                    _remoteLoggingSink = value;
                }
            }
        }

        /// <summary>Gets the base appender name.</summary>
        public string GetBaseAppenderName(Facility facility)
        {
            // No delimiter is inserted. Audit with app "MyApp" gives "$QS_AppenderAuditMyApp".
            return APPEND_PREFIX + facility + _appName;
        }

        /// <summary>Gets the base appender name.</summary>
        public string GetBaseAppenderName(string customName)
        {
            return APPEND_PREFIX + customName + _appName;
        }

        /// <summary>Creates the custom appender name.</summary>
        public string CreateCustomAppenderName(Facility facility, string customAppenderName)
        {
            // Unlike the base name, this has no prefix and no app name, for example
            // "Audit.myAppender".
            return facility + DELIMITER + customAppenderName;
        }

        /// <summary>Creates the logger name.</summary>
        public string CreateLoggerName(Facility facility)
        {
            return facility + DELIMITER + _appName;
        }

        /// <summary>Creates the logger name.</summary>
        public string CreateLoggerName(Facility facility, string name)
        {
            // Audit, app "MyApp" and name "x" give "Audit.MyApp.x".
            return CreateLoggerName(facility) + DELIMITER + name;
        }

        /// <summary>Gets the prefix of the appender. </summary>
        public string AppenderPrefix => APPEND_PREFIX;

        /// <summary>
        /// Gets the full path to which log files are logged.
        /// </summary>
        /// <param name="facility">The facility for which to build the log file name.</param>
        /// <returns>The full formed log path with the file name</returns>
        public string GetLogFilePath(Facility facility)
        {
            // Machine "HOST1", facility Audit and app "MyApp" give "HOST1_Audit_MyApp.txt" in
            // LogPath\Trace.
            string logFileName = MachineName + "_" + facility + "_" + _appName + ".txt";
            var subFolder = "";
            if (ProductionCommonLogIsEnabled)
            {
                // On a miss, TryGetValue sets subFolder to null, hence the ?? "" below.
                _facilitiesWithSubFolder.TryGetValue(facility, out subFolder);
            }

            // LogPath is read through its locked getter, so a path changed at runtime applies to
            // later calls.
            return Path.Combine(Path.Combine(LogPath, subFolder ?? ""), logFileName);
        }

        /// <summary>Gets the name of the application.</summary>
        private static string GetApplicationName()
        {
            string appName;
            // BaseDirectory ends with a backslash, so the last element is empty. "C:\Apps\MyApp\"
            // splits into ["C:", "Apps", "MyApp", ""], and index 2 gives "MyApp".
            var directories = AppDomain.CurrentDomain.BaseDirectory.Split('\\');
            try
            {
                appName = directories[directories.Length - 2];
            }
            catch (IndexOutOfRangeException)
            {
                // This is reached only when the directory has no backslash, so fewer than two
                // elements exist.
                appName = AppDomain.CurrentDomain.FriendlyName;
                // The extension check ignores case, so "Tool.EXE" becomes "Tool".
                if (appName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    appName = appName.Substring(0, appName.Length - 4);
                }
            }

            return appName;
        }

        /// <summary>Gets the default log settings.</summary>
        public IDictionary<Facility, LogFacilityConfig> DefaultLogSettings => _defaultLogSettings;

        /// <summary>Determines whether the setup for this facility should have checksum set.</summary>
        private static bool ShouldSetupHaveChecksum(Facility facility)
        {
            return _facilitiesWithChecksum.Contains(facility);
        }

        /// <summary>Determines  whether or not the specified facility shall have an exception column.</summary>
        private bool ShouldHaveExceptionColumn(Facility facility)
        {
            return !_facilitiesWithoutExceptionColumn.Contains(facility);
        }

        /// <summary> Determines whether or not the specified facility shall have production status</summary>
        public static bool IsProductionLog(Facility facility)
        {
            return _facilitiesProduction.Contains(facility);
        }

        private static bool IsProductionAuditLog(Facility facility)
        {
            return _facilitiesProductionAudit.Contains(facility);
        }
    }
}
