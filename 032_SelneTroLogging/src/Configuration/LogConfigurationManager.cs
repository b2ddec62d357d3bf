using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SelneTro.Logging.Configuration.Filters;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// Manages the configuration of the log4net framework.
    /// </summary>
    public class LogConfigurationManager : IDisposable, ILogConfigurationManager
    {
        /// <summary>
        /// These are set by StartConfigurationManager and stay null until then.
        /// </summary>
        private IFileInfoFilter _fileInfoFilter;

        private string _fileName;

        private IFileWatcher _fileWatcher;

        private string _fullPath;

        private string _path;

        private ILocalConfigurationReader _localConfigurationReader;

        private readonly IConfigurationAppender _configurationAppender;

        private readonly IXmlConfiguratorWrapper _xmlConfiguratorWrapper;

        private readonly IConfigurationUtil _configurationUtil;

        /// <summary>
        /// Factories are kept so that the filters and watcher are built only at start, once the
        /// config path is known.
        /// </summary>
        private readonly Func<long, string, IFileInfoFilter> _fileInfoFilterProvider;

        private readonly Func<string, ILocalConfigurationReader> _localConfigurationReaderProvider;

        private readonly IXmlSchemaValidator _xmlSchemaValidator;

        private readonly Func<FileWatcherParameters, IConfigurationUtil, IFileWatcher> _fileWatcherProvider;

        private readonly Func<string, IAppenderConfigurationParser> _appenderConfigurationParserProvider;

        /// <summary>
        /// This lock serializes public calls and watcher-triggered reloads, so log4net is never
        /// reconfigured concurrently from here.
        /// </summary>
        private readonly object _syncRoot = new object();

        private bool _isStarted;

        /// <summary>
        /// Default constructor.
        /// <remarks>
        /// This class is responsible for completing the full LogConfiguration of the log4net library.
        /// </remarks>
        /// </summary>
        /// <param name="fileWatcherProvider">Delegate to initiate the fileWatcher.</param>
        /// <param name="fileInfoFilterProvider">Delegate to initiate the FileInfoFilter.</param>
        /// <param name="localConfigurationReaderProvider">Delegate to initiate the LocalConfigurationFilter.</param>
        /// <param name="appenderConfigurationParserProvider">Delegate to provide the ConfigurationParser</param>
        /// <param name="xmlSchemaValidator">Option class containing the xsd's used in logging.</param>
        /// <param name="xmlConfiguratorWrapper">Wrapper around log4net.Config.XmlConfigurator.</param>
        /// <param name="configurationAppenderProvider">Delegate to provide the configuration appender</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
        public LogConfigurationManager(
            Func<FileWatcherParameters, IConfigurationUtil, IFileWatcher> fileWatcherProvider,
            Func<long, string, IFileInfoFilter> fileInfoFilterProvider,
            Func<string, ILocalConfigurationReader> localConfigurationReaderProvider,
            Func<string, IAppenderConfigurationParser> appenderConfigurationParserProvider,
            IXmlSchemaValidator xmlSchemaValidator, IXmlConfiguratorWrapper xmlConfiguratorWrapper,
            Func<IConfigurationUtil, IConfigurationAppender> configurationAppenderProvider,
            IConfigurationUtil configurationUtil)
        {
            ParameterUtility.CheckNotNull(fileWatcherProvider, "fileWatcherProvider");
            ParameterUtility.CheckNotNull(fileInfoFilterProvider, "fileInfoFilterProvider");
            ParameterUtility.CheckNotNull(localConfigurationReaderProvider, "localConfigurationReaderProvider");
            ParameterUtility.CheckNotNull(appenderConfigurationParserProvider, "appenderConfigurationParserProvider");
            ParameterUtility.CheckNotNull(xmlSchemaValidator, "xmlSchemaValidator");
            ParameterUtility.CheckNotNull(configurationAppenderProvider, "configurationAppenderProvider");
            ParameterUtility.CheckNotNull(configurationUtil, "configurationUtil");
            ParameterUtility.CheckNotNull(xmlConfiguratorWrapper, "xmlConfiguratorWrapper");
            ParameterUtility.CheckNotNull(configurationUtil, "configurationUtil");

            _configurationUtil = configurationUtil;

            _fileWatcherProvider = fileWatcherProvider;

            _configurationAppender = configurationAppenderProvider(_configurationUtil);

            _xmlConfiguratorWrapper = xmlConfiguratorWrapper;

            _fileInfoFilterProvider = fileInfoFilterProvider;

            _localConfigurationReaderProvider = localConfigurationReaderProvider;

            _xmlSchemaValidator = xmlSchemaValidator;

            _appenderConfigurationParserProvider = appenderConfigurationParserProvider;

            // Defaults are seeded without calling Configure, because the filters are still null
            // until start. Every public method that calls Configure therefore needs the manager
            // started first.
            SetConfiguration(_configurationUtil.DefaultLogSettings, false);
        }


        /// <summary>
        /// Watcher for 'LocalLogConfig.xml'
        /// Starts the manager if not already started.
        /// Only call once
        /// </summary>
        public void StartConfigurationManager()
        {
            lock (_syncRoot)
            {
                // Starting a second time throws instead of creating a second watcher.
                if (_isStarted)
                {
                    throw new InvalidOperationException("This instance is already started.");
                }

                // Paths are read from the util once per start. Later changes to LogConfigPath take
                // effect only after stop and start.
                _path = _configurationUtil.LogConfigPath;
                _fileName = _configurationUtil.ConfigFileName;
                _fullPath = Path.Combine(_path, _fileName);
                _fileInfoFilter =
                    _fileInfoFilterProvider(_configurationUtil.ConfigFileMaxSize, _fullPath);
                _localConfigurationReader = _localConfigurationReaderProvider(_fullPath);

                _fileWatcher = _fileWatcherProvider(new FileWatcherParameters(_path, _fileName), _configurationUtil);

                // The initial configuration is applied before the watcher is subscribed and
                // started, so no file event can run ahead of it.
                Configure();

                _fileWatcher.Update += LocalConfigurationUpdate;
                _fileWatcher.StartWatcher();
                // The flag is set only after every step succeeds. A failure above leaves the
                // manager unstarted, and Start can be called again.
                _isStarted = true;
            }
        }

        /// <summary>
        /// Stops ConfigurationManager.
        /// Can only be called after initial Start.
        /// </summary>
        public void StopConfigurationManager()
        {
            lock (_syncRoot)
            {
                // Stopping when not started does nothing. Because the flag is reset and Start
                // builds a fresh watcher, a restart is possible.
                if (_isStarted)
                {
                    _fileWatcher.Update -= LocalConfigurationUpdate;
                    _fileWatcher.StopWatcher();
                    _fileWatcher.Dispose();
                    _isStarted = false;
                }
            }
        }

        /// <summary>
        /// Sets base appenders from <seealso cref="IDictionary{Facility, LogFacilityConfig}"/>.
        /// All Facility-LogFacilityConfig pairs should be added. Not doing so may result in undefinded behaviour.
        /// </summary>
        /// <param name="config">All facilities and their configuration.</param>
        public void SetConfiguration(IDictionary<Facility, LogFacilityConfig> config)
        {
            SetConfiguration(config, true);
        }

        /// <summary>
        /// Sets base appenders from <seealso cref="IDictionary{Facility, LogFacilityConfig}"/>.
        /// All Facility-LogFacilityConfig pairs should be added. Not doing so may result in undefinded behaviour.
        /// </summary>
        /// <param name="config">All facilities and their configuration.</param>
        /// <param name="reconfigureLog4Net">Should we reconfigure the Log4Net configuration</param>
        private void SetConfiguration(IDictionary<Facility, LogFacilityConfig> config, bool reconfigureLog4Net)
        {
            // Null is rejected before the lock is taken.
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            lock (_syncRoot)
            {
                var configurationList = new List<LogAppenderSetup>();

                // Every enum value must be present, and extra keys are ignored. A missing facility
                // throws before SetBaseAppenders, so a partial set is never applied.
                foreach (Facility facility in Enum.GetValues(typeof(Facility)).Cast<Facility>())
                {
                    if (!config.ContainsKey(facility))
                    {
                        throw new QSLoggingConfigException("The facility " + facility +
                                                           "has no configuration.");
                    }
                    configurationList.Add(new LogAppenderSetup(_configurationUtil.GetBaseAppenderName(facility),
                        facility, config[facility]));
                }
                _configurationAppender.SetBaseAppenders(configurationList);

                if (reconfigureLog4Net)
                {
                    Configure();
                }
            }
        }

        /// <summary>
        /// Gets configuration.
        /// </summary>
        /// <returns>LogFacilityConfig for each Facility. </returns>
        public IDictionary<Facility, LogFacilityConfig> GetConfiguration()
        {
            // A fresh dictionary is built on each call. Clones of each config mean caller edits do
            // not change the live setup until passed back to SetConfiguration.
            var config = new Dictionary<Facility, LogFacilityConfig>();

            lock (_syncRoot)
            {
                foreach (var appender in _configurationAppender.GetBaseAppenders())
                {
                    config.Add(appender.Facility, appender.FacilityConfig.Clone());
                }
            }

            return config;
        }

        /// <summary>
        /// Sets custom appenders from xml.
        /// See documentation.
        /// </summary>
        /// <param name="xmlAppenderConfigurations">The collection of facilitiy and xml configuration for it.</param>
        public void SetCustomAppenderConfiguration(
            IEnumerable<System.Tuple<Facility, string>> xmlAppenderConfigurations)
        {
            lock (_syncRoot)
            {
                // Tuples are applied in order. A failure midway keeps the appenders already added
                // but skips Configure.
                foreach (var configTuple in xmlAppenderConfigurations)
                {
                    var appenderConfigurationParser = _appenderConfigurationParserProvider(configTuple.Item2);
                    var logConfiguration = new LogConfiguration();

                    // The parser and validator fill the same LogConfiguration. The presence and
                    // validity flags are checked only after both have run.
                    appenderConfigurationParser.Process(logConfiguration);
                    _xmlSchemaValidator.Process(logConfiguration);

                    if (!logConfiguration.IsLocalConfigPresent)
                    {
                        throw new QSLoggingConfigException("Appender configuration is missing.");
                    }

                    if (!logConfiguration.IsLocalConfigValid)
                    {
                        throw new QSLoggingConfigException("Appender configuration is not valid.");
                    }

                    var appenderNode = logConfiguration.ConfigurationElement.Element("appender");

                    var nameAttribute = appenderNode.Attribute(XName.Get("name"));

                    // The custom name is prefixed with the facility's base appender name, for
                    // example "$QS_AppenderAuditMyApp.myFile". It is written back into the element
                    // before the element is stored.
                    string name = _configurationUtil.GetBaseAppenderName(configTuple.Item1) + "." + nameAttribute.Value;
                    nameAttribute.Value = name;
                    _configurationAppender.AddCustomAppender(name, configTuple.Item1,
                        logConfiguration.ConfigurationElement);
                }

                // Log4net is reconfigured once, after all the appenders are added.
                Configure();
            }
        }

        /// <summary>
        /// Sets additional columns for specified facilities.
        /// </summary>
        /// <param name="columns">The facility and column collection.</param>
        public void SetAdditionalColumns(IEnumerable<System.Tuple<Facility, IEnumerable<string>>> columns)
        {
            lock (_syncRoot)
            {
                foreach (var columnCollection in columns)
                {
                    _configurationAppender.SetAdditionalColumns(columnCollection.Item1, columnCollection.Item2);
                }

                // Log4net is reconfigured once, after every facility's columns are set.
                Configure();
            }
        }

        /// <summary>
        /// Sets additional columns for specified facilities.
        /// </summary>
        /// <param name="config">The facility to log data mapping.</param>
        public void SetAdditionalColumns(ILogDataFacilityMapping config)
        {
            lock (_syncRoot)
            {
                var dictionary = config.Map;

                foreach (var facility in dictionary.Keys)
                {
                    _configurationAppender.SetAdditionalColumns(facility, dictionary[facility].ColumnHeaders);
                }

                Configure();
            }
        }

        /// <summary>
        /// Sets the filter properties for include and exclude logger.
        /// </summary>
        /// <param name="filterProperties">The filter properties for include and exclude logger.</param>
        public void SetFilterProperties(
            IEnumerable<System.Tuple<Facility, System.Tuple<string, string>>> filterProperties)
        {
            lock (_syncRoot)
            {
                foreach (var filterProperty in filterProperties)
                {
                    _configurationAppender.SetFilterProperties(filterProperty.Item1, filterProperty.Item2);
                }

                Configure();
            }
        }


        #region IDisposable

        /// <summary>
        /// Cleans up managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor.
        /// <para>
        /// Note: Destruct is only added as a backup if user forgets to call Dispose() but Dispose should always be called
        /// </para>
        /// </summary>
        ~LogConfigurationManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Cleans up managed resources when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer path does not stop the manager, since the watcher it would touch may
            // already be finalized.
            if (disposing)
            {
                StopConfigurationManager();
            }
        }

        /// <summary>
        /// Method for updating the local configuration
        /// </summary>
        private void LocalConfigurationUpdate(object sender, EventArgs e)
        {
            // Watcher events arrive on other threads. The lock keeps a reload from interleaving
            // with API calls.
            lock (_syncRoot)
            {
                Configure();
            }
        }

        #endregion

        /// <summary>
        /// helper method for running the filters
        /// </summary>
        private void Configure()
        {
            // Each run starts from an empty LogConfiguration. The stages run in this fixed order,
            // and log4net receives whatever element the last stage leaves.
            var config = new LogConfiguration();

            _fileInfoFilter.Process(config);
            _localConfigurationReader.Process(config);
            _xmlSchemaValidator.Process(config);
            _configurationAppender.Process(config);

            _xmlConfiguratorWrapper.Configure(config.ConfigurationElement);
        }
    }
}
