/*
 * Central log manager built on log4net's default repository. The constructor registers renderers
 * for numbers and DateTime, loads the centralized-logging settings, and creates one internal
 * logger per Facility. It then starts the configuration manager and applies the initial
 * configuration. Loggers are looked up in log4net's LoggerManager under facility-qualified names
 * and wrapped as QSLog through a WrapperMap. Per-facility settings live in the configuration
 * manager: the setters here read its dictionary, edit entries and push it back, and path changes
 * stop and restart it around the update.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Core;
using log4net.Repository;
using log4net.Util;
using SelneTro.IO.Extensions;
using SelneTro.Logging.Configuration;
using SelneTro.Logging.log4net;
using SelneTro.Logging.log4net.Appender;
using SelneTro.Logging.log4net.ObjectRenderer;
using SelneTro.Logging.Wrappers;

namespace SelneTro.Logging
{
    public class QSLogManagerBase : IQSLogManagerBase
    {
        private readonly ILogConfigurationManager _configurationManager;
        private readonly IConfigurationUtil _configurationUtil;
        private readonly WrapperMap _wrapperMap;
        /// <summary>
        /// One internal logger per Facility value, filled in the constructor and used only by
        /// LogInfo to report level changes.
        /// </summary>
        private readonly Dictionary<Facility, IQSLog> _loggers = new Dictionary<Facility, IQSLog>();
        /// <summary>
        /// Evaluated in the static initializer, so this is QSLogManagerBase itself; it names the
        /// internal loggers.
        /// </summary>
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        public QSLogManagerBase(Func<IConfigurationUtil, ILogConfigurationManager> configurationManagerProvider, IConfigurationUtil configurationUtil, IQSLoggingConfiguration inititalConfiguration)
        {
            if (configurationManagerProvider == null) throw new ArgumentNullException("configurationManagerProvider");
            if (configurationUtil == null) throw new ArgumentNullException("configurationUtil");
            if (inititalConfiguration == null) throw new ArgumentNullException("inititalConfiguration");

            // Created before any logger is requested, since every wrap in this class goes through
            // this map.
            _wrapperMap = new WrapperMap(WrapperCreationHandler);

            _configurationManager = configurationManagerProvider(configurationUtil);
            _configurationUtil = configurationUtil;

            // One renderer instance, built with the invariant culture, is shared by every numeric
            // type registered below.
            var renderer = new CultureSensitiveRenderer(CultureInfo.InvariantCulture);

            ILoggerRepository repository = LogManager.GetRepository();

            repository.RendererMap.Put(typeof(byte), renderer);
            repository.RendererMap.Put(typeof(sbyte), renderer);
            repository.RendererMap.Put(typeof(short), renderer);
            repository.RendererMap.Put(typeof(ushort), renderer);
            repository.RendererMap.Put(typeof(int), renderer);
            repository.RendererMap.Put(typeof(uint), renderer);
            repository.RendererMap.Put(typeof(long), renderer);
            repository.RendererMap.Put(typeof(ulong), renderer);
            repository.RendererMap.Put(typeof(float), renderer);
            repository.RendererMap.Put(typeof(double), renderer);
            repository.RendererMap.Put(typeof(decimal), renderer);

            // DateTime values get the Iso8601DateTimeRenderer with the Basic format and Local
            // offset options.
            repository.RendererMap.Put(typeof(DateTime), new Iso8601DateTimeRenderer(SelneTro.Logging.log4net.DateFormatter.Iso8601Format.Basic, SelneTro.Logging.log4net.DateFormatter.Iso8601TimeOffset.Local));

            // log4net prints NullText in place of null values; this is a process-wide static, so
            // the empty string affects every repository in the process.
            SystemInfo.NullText = string.Empty;

            // Must run before the loop below: WrapperCreationHandler reads the centralized-logging
            // and message-id flags when a logger is first wrapped.
            SetNewOrDefaultCentralizedLoggingSettings();

            // Each defined Facility value gets one internal logger named after this class, so
            // LogInfo can find a logger for any facility.
            foreach (Facility facilityType in Enum.GetValues(typeof(Facility)).Cast<Facility>())
            {
                _loggers.Add(facilityType, GetLogger(facilityType, _declaringType));
            }

            // The manager is started before the initial configuration is applied; SetConfiguration
            // reads its settings, and a config path in it stops and restarts the manager.
            _configurationManager.StartConfigurationManager();
            SetConfiguration(inititalConfiguration);
        }

        #region "Get/Retrieve loggers"
        /// <summary>
        /// Checks if the named logger exists in the hierarchy. If so return its
        /// reference, otherwise returns null.
        /// </summary>
        /// <param name="name">The fully qualified logger name to look for.</param>
        /// <returns>
        /// The Logger object with the name specified, or <c>null</c> if
        /// no logger exists by that name.
        /// </returns>
        public IQSLog Exists(string name)
        {
            // GetCallingAssembly resolves to the caller of this overload, whose log4net repository
            // is then searched.
            return Exists(Assembly.GetCallingAssembly(), name);
        }

        public IQSLog Exists(string domain, string name)
        {
            var logger = LoggerManager.Exists(domain, name);
            return this.WrapLogger(logger);
        }

        public IQSLog Exists(Assembly assembly, string name)
        {
            var logger = LoggerManager.Exists(assembly, name);
            return this.WrapLogger(logger);
        }

        /// <summary>
        /// Returns all the currently defined loggers in the calling assembly.
        /// </summary>
        /// <returns>An array of Loggers.</returns>
        /// <remarks>
        /// <para>
        /// The root logger is <b>not</b> included in the returned
        /// array.
        /// </para>
        /// </remarks>
        public IQSLog[] GetCurrentLoggers()
        {
            // As with Exists, the repository is taken from the calling assembly.
            return GetCurrentLoggers(Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Returns all the currently defined loggers in the specified domain.
        /// </summary>
        /// <param name="domain">The domain to lookup in.</param>
        /// <returns>An array of Loggers.</returns>
        /// <remarks>
        /// <para>
        /// The root logger is <b>not</b> included in the returned
        /// array.
        /// </para>
        /// </remarks>
        public IQSLog[] GetCurrentLoggers(string domain)
        {
            var loggers = LoggerManager.GetCurrentLoggers(domain);
            return WrapLoggers(loggers);
        }

        public IQSLog[] GetCurrentLoggers(Assembly assembly)
        {
            var loggers = LoggerManager.GetCurrentLoggers(assembly);
            return WrapLoggers(loggers);
        }

        /// <summary>
        /// Retrieves or creates a named logger.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> which the logger belongs to.</param>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The logger with the name specified.</returns>
        public IQSLog GetLogger(Facility facility, string name)
        {
            return GetLogger(facility, Assembly.GetCallingAssembly(), name);
        }

        public IQSLog GetLogger(Facility facility, string domain, string name)
        {
            // The log4net logger is looked up under the name CreateLoggerName builds from facility
            // and name, not under the bare name.
            string loggerName = _configurationUtil.CreateLoggerName(facility, name);
            var logger = LoggerManager.GetLogger(domain, loggerName);
            return this.WrapLogger(logger);
        }

        public IQSLog GetLogger(Facility facility, Assembly assembly, string name)
        {
            string loggerName = _configurationUtil.CreateLoggerName(facility, name);
            var logger = LoggerManager.GetLogger(assembly, loggerName);
            return this.WrapLogger(logger);
        }

        /// <summary>
        /// Returns a <see cref="IQSLog"/> instance by <see cref="Type"/>.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> which <paramref name="type"/> belongs to.</param>
        /// <param name="type">The <see cref="Type"/> of logger.</param>
        /// <returns>The <see cref="IQSLog"/> instance for this type.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="type" /> is <see langword="null" />.</exception>
        public IQSLog GetLogger(Facility facility, Type type)
        {
            if (type == null) throw new ArgumentNullException("type");

            // When the constructor calls this, the calling assembly is this library's own, so the
            // internal loggers live in its repository.
            return GetLogger(facility, Assembly.GetCallingAssembly(), type.FullName);
        }

        public IQSLog GetLogger(Facility facility, string domain, Type type)
        {
            if (type == null) throw new ArgumentNullException("type");

            // Builds the facility-qualified name directly rather than delegating, but resolves the
            // logger the same way as the other overloads.
            string name = _configurationUtil.CreateLoggerName(facility, type.FullName);
            var logger = LoggerManager.GetLogger(domain, name);
            return this.WrapLogger(logger);
        }

        public IQSLog GetLogger(Facility facility, Assembly assembly, Type type)
        {
            if (type == null) throw new ArgumentNullException("type");

            return GetLogger(facility, assembly, type.FullName);
        }
        #endregion

        public IGlobalContext GlobalContext
        {
            get { return _globalContext; }
        }

        public IThreadContext ThreadContext
        {
            get { return _threadContext; }
        }

        public ILogicalThreadContext LogicalThreadContext
        {
            get { return _logicalThreadContext; }
        }

        private IQSLog WrapLogger(ILogger logger)
        {
            // WrapperMap keeps one wrapper per log4net logger and calls WrapperCreationHandler
            // only for a logger it has not wrapped yet.
            return (IQSLog)_wrapperMap.GetWrapper(logger);
        }

        private IQSLog[] WrapLoggers(IList<ILogger> loggers)
        {
            // The results keep the input order, one wrapper per log4net logger.
            var results = new IQSLog[loggers.Count];
            for (var i = 0; i < loggers.Count; i++)
            {
                results[i] = WrapLogger(loggers[i]);
            }
            return results;
        }

        private ILoggerWrapper WrapperCreationHandler(ILogger logger)
        {
            // Both flags are bools copied into the new QSLog, so later changes to
            // _configurationUtil do not reach a wrapper that already exists.
            return new QSLog(logger, this, _configurationUtil.IsCentralizedLoggingEnabled, _configurationUtil.IsMessageIdEnabled);
        }

        /// <summary>
        /// Members are applied in a fixed order: config file path, column mapping, column lists,
        /// filters, repository properties, custom appenders, then maximum file sizes. A null member
        /// is skipped.
        /// </summary>
        public void SetConfiguration(IQSLoggingConfiguration config)
        {
            if (config.LogConfigurationFilePath != null) SetLogConfigurationFilePath(config.LogConfigurationFilePath);

            if (config.AdditionalColumnsLogDataMapping != null)
                SetAdditionalColumns(config.AdditionalColumnsLogDataMapping);

            // When both column forms are set, both are passed on, the mapping form first.
            if (config.AdditionalColumns != null)
                SetAdditionalColumns(config.AdditionalColumns);

            if (config.FilterProperties != null)
                SetFilterProperties(config.FilterProperties);

            if (config.RepositoryProperties != null)
                SetRepositoryProperties(config.RepositoryProperties);

            if (config.CustomAppenderConfigurations != null)
                SetCustomAppenderConfiguration(config.CustomAppenderConfigurations);

            if (config.MaxFileSizes != null)
                SetMaxFileSizes(config.MaxFileSizes);
        }

        /// <summary>
        /// Sizes are in kilobytes, as LogFacilityConfig.MaxFileSize; the configuration is pushed once.
        /// </summary>
        private void SetMaxFileSizes(IEnumerable<Tuple<Facility, long>> maxFileSizes)
        {
            // A facility missing from the returned dictionary makes the indexer throw
            // KeyNotFoundException. A repeated facility keeps its last value: License 100 then
            // License 200 leaves 200.
            var settings = _configurationManager.GetConfiguration();
            foreach (var maxFileSize in maxFileSizes)
            {
                settings[maxFileSize.Item1].MaxFileSize = maxFileSize.Item2;
            }
            _configurationManager.SetConfiguration(settings);
        }

        public void SetFilterProperties(IEnumerable<Tuple<Facility, Tuple<string, string>>> filterProperties)
        {
            // Filters for License and QixCounter are dropped and never reach the configuration
            // manager; all others pass through unchanged. Where is lazy, so the sequence is
            // enumerated by the configuration manager.
            _configurationManager.SetFilterProperties(filterProperties.Where(filter => filter.Item1 != Facility.License && filter.Item1 != Facility.QixCounter));
        }

        public void SetFacilityConfiguration(IDictionary<Facility, LogFacilityConfig> config)
        {
            // Replaces the stored settings with the given dictionary as it is; unlike SetLogLevel,
            // no per-facility rules are applied.
            _configurationManager.SetConfiguration(config);
        }

        public IDictionary<Facility, LogFacilityConfig> GetFacilityConfiguration()
        {
            // SetLogLevel and SetMaxFileSizes edit entries of this dictionary before passing it
            // back.
            return _configurationManager.GetConfiguration();
        }

        public void SetLogLevel(IDictionary<Facility, QSLogLevel> loglevels)
        {
            // Facilities whose stored threshold was written; only these trigger a save and an info
            // message.
            var changedFacilities = new List<Facility>();
            var existingSettings = _configurationManager.GetConfiguration();

            foreach (var logFacility in loglevels.Keys)
            {
                // License accepts only Info or All. Any other requested level is skipped without
                // error, so asking for Debug leaves its threshold as it was.
                if (logFacility == Facility.License &&
                    loglevels[logFacility] != QSLogLevel.Info && loglevels[logFacility] != QSLogLevel.All)
                {
                    continue;
                }

                // QixCounter follows the same rule as License.
                if (logFacility == Facility.QixCounter &&
                    loglevels[logFacility] != QSLogLevel.Info && loglevels[logFacility] != QSLogLevel.All)
                {
                    continue;
                }

                // Requesting the level a facility already has does nothing. A facility absent from
                // the stored settings throws KeyNotFoundException.
                if (existingSettings[logFacility].Threshold != loglevels[logFacility])
                {
                    // When ProductionCommonLogIsEnabled is false, a production log's threshold is
                    // set to Off whatever level was requested, and the facility still counts as
                    // changed.
                    if (!ConfigurationUtil.ProductionCommonLogIsEnabled && existingSettings[logFacility].IsProductionLog)
                    {
                        existingSettings[logFacility].Threshold = QSLogLevel.Off;
                    }
                    else
                    {
                        existingSettings[logFacility].Threshold = loglevels[logFacility];
                    }
                    changedFacilities.Add(logFacility);
                }
            }

            // Settings are pushed once, only when something changed, and before the info messages
            // below are written.
            if (changedFacilities.Any())
            {
                _configurationManager.SetConfiguration(existingSettings);
            }

            foreach (var facility in changedFacilities)
            {
                // Each message goes to that facility's internal logger and names the requested
                // level from the input dictionary.
                LogInfo(facility, "The log level is set to " + loglevels[facility].ToString());
            }
        }

        public void SetLogConfigurationFilePath(string path)
        {
            // Stops the configuration manager, changes the path, then starts it again;
            // SetLogFilePath follows the same order for the log output path.
            _configurationManager.StopConfigurationManager();
            _configurationUtil.LogConfigPath = path;
            _configurationManager.StartConfigurationManager();
        }

        public string GetLogConfigurationFilePath()
        {
            return _configurationUtil.LogConfigPath;
        }

        public void SetLogFilePath(string path)
        {
            _configurationManager.StopConfigurationManager();
            _configurationUtil.LogPath = path;
            _configurationManager.StartConfigurationManager();
        }

        public string LogFilePath
        {
            get { return _configurationUtil.LogPath; }
        }

        public IDictionary<Facility, LogFacilityConfig> DefaultLogSettings
        {
            get { return _configurationUtil.DefaultLogSettings; }
        }

        public void SetAdditionalColumns(Facility facility, IEnumerable<string> columns)
        {
            // Wraps one facility's columns in a one-element sequence for the sequence-based
            // overload.
            _configurationManager.SetAdditionalColumns(new[]
            {new Tuple<Facility, IEnumerable<string>>(facility, columns)});
        }

        /// <summary>
        /// Private sequence form, reached from SetConfiguration.
        /// </summary>
        private void SetAdditionalColumns(IEnumerable<Tuple<Facility, IEnumerable<string>>> config)
        {
            _configurationManager.SetAdditionalColumns(config);
        }

        public void SetAdditionalColumns(ILogDataFacilityMapping config)
        {
            _configurationManager.SetAdditionalColumns(config);
        }

        public void SetCustomAppenderConfiguration(IEnumerable<Tuple<Facility, string>> xmlAppenderConfigurations)
        {
            _configurationManager.SetCustomAppenderConfiguration(xmlAppenderConfigurations);
        }

        public void SetRepositoryProperties(IEnumerable<Tuple<string, object>> repositoryProperties)
        {
            foreach (var repositoryProperty in repositoryProperties)
            {
                // Each pair is written into the properties of log4net's default repository; a
                // repeated name overwrites the earlier value.
                LogManager.GetRepository().Properties[repositoryProperty.Item1] = repositoryProperty.Item2;
            }
        }

        public void SetSignatureAlgorithm(IDigestAlgorithm signatureAlgorithm)
        {
            // Called on the appender type rather than on an instance, so it is not tied to this
            // manager or to any one appender.
            QSChecksumRollingFileAppender.SetSignatureAlgorithm(signatureAlgorithm);
        }

        /// <summary>
        /// Sets the row checksum signing algorithm.
        /// </summary>
        public void SetChecksumAlgorithm(IDigestAlgorithm checksumAlgorithm)
        {
            QSChecksumRollingFileAppender.SetRowChecksumAlgorithm(checksumAlgorithm);
        }

        private void LogInfo(Facility facility, string message)
        {
            // The constructor added every Facility value, so this lookup finds a logger for any
            // defined facility.
            var log = _loggers[facility];
            log.Info(message);
        }

        private void SetNewOrDefaultCentralizedLoggingSettings()
        {
            try
            {
                // The second argument of each call is the same value that SetDefaultDbLogSettings
                // applies on failure.
                IConfigurationSettingsProvider configProvider = new ConfigurationSettingsProvider("");

                _configurationUtil.IsLoggingToFileEnabled = configProvider.GetConfigSetting<bool>("LoggingToFileEnabled", true);

                _configurationUtil.IsCentralizedLoggingEnabled = configProvider.GetConfigSetting<bool>("CentralizedLoggingEnabled", false);

                _configurationUtil.CentralizedLoggingAppender = configProvider.GetConfigSetting<string>("CentralizedLoggingAppender", "SelneTro.Logging.log4net.Appender.QSRemotingAppender");

                _configurationUtil.IsMessageIdEnabled = configProvider.GetConfigSetting<bool>("MessageIdEnabled", false);

                _configurationUtil.CentralizedLoggingBufferSize = configProvider.GetConfigSetting<int>("CentralizedLoggingBufferSize", LogDbConstants.DEFAULT_CENTRALIZED_LOGGING_BUFFER_SIZE);

                var timeout = configProvider.GetConfigSetting<int>("CentralizedLoggingTimeoutSeconds", LogDbConstants.DEFAULT_CENTRALIZED_LOGGING_TIMEOUT_SECONDS);
                // Timeouts below one second are raised to 1: 0 or -5 become 1, while 30 stays 30.
                _configurationUtil.CentralizedLoggingTimeout = timeout < 1 ? 1 : timeout;

                _configurationUtil.RemoteLoggingSink = configProvider.GetConfigSetting<string>("GarvovexLoggingSink", "tcp://localhost:9090/GarvovexLoggingSink");
            }
            catch (Exception ex)
            {
                // LogLog is log4net's internal diagnostic log; the regular loggers are created
                // only after this method returns.
                LogLog.Error(typeof(QSLogManagerBase), string.Format(CultureInfo.InvariantCulture, "Error reading config file, applying default settings"), ex);
                // Replaces every setting, including any that were already read before the failure.
                SetDefaultDbLogSettings();
            }
        }

        private void SetDefaultDbLogSettings()
        {
            _configurationUtil.IsLoggingToFileEnabled = true;
            _configurationUtil.IsCentralizedLoggingEnabled = false;
            _configurationUtil.IsMessageIdEnabled = false;
            _configurationUtil.CentralizedLoggingBufferSize = LogDbConstants.DEFAULT_CENTRALIZED_LOGGING_BUFFER_SIZE;
            _configurationUtil.CentralizedLoggingTimeout = LogDbConstants.DEFAULT_CENTRALIZED_LOGGING_TIMEOUT_SECONDS;
            _configurationUtil.CentralizedLoggingAppender = "SelneTro.Logging.log4net.Appender.QSRemotingAppender";
            _configurationUtil.RemoteLoggingSink = "tcp://localhost:9090/GarvovexLoggingSink";
        }

        /// <summary>
        /// Static, so every manager instance hands out the same context wrappers through its
        /// GlobalContext, ThreadContext and LogicalThreadContext properties.
        /// </summary>
        private static readonly IGlobalContext _globalContext = new GlobalContextWrapper();
        private static readonly IThreadContext _threadContext = new ThreadContextWrapper();
        private static readonly ILogicalThreadContext _logicalThreadContext = new LogicalThreadContextWrapper();
    }
}
