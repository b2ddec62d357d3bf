/*
 * Builds the final log4net XML element in LogConfiguration from the state collected through its
 * setters. That state is the base appender setups, extra layout columns and property filters per
 * facility, and custom appenders keyed by name. Process starts from the local configuration
 * element, or from an empty log4net element. When file logging is enabled it appends one generated
 * appender per base setup, then each custom appender, then one logger per facility that has
 * appenders. That logger's level comes from IThresholdUtil. When centralized logging is enabled it
 * also adds a remote appender and a root element that references it. The setters must be called
 * before Process for their data to appear in the output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using SelneTro.Logging.Configuration.Xml;

namespace SelneTro.Logging.Configuration.Filters
{
    /// <summary>
    /// Holds mutable state between calls, so a single instance accumulates setups until Process is
    /// run.
    /// </summary>
    public class ConfigurationAppender : IConfigurationAppender
    {
        private readonly ILoggerXelementCreator _loggerXelementCreator;
        private readonly IConfigurationUtil _configurationUtil;
        private readonly IThresholdUtil _thresholdUtil;
        private readonly IAppenderXelementCreator _appenderXelementCreator;

        /// <summary>
        /// Replaced wholesale by SetBaseAppenders; GetBaseAppenders hands out this same list, not a
        /// copy.
        /// </summary>
        private List<LogAppenderSetup> _baseConfigurations = new List<LogAppenderSetup>();
        /// <summary>
        /// Per-facility column names passed to the layout as extra property columns; merged across
        /// calls by SetAdditionalColumns.
        /// </summary>
        private readonly Dictionary<Facility, IEnumerable<string>> _additionalColumns = new Dictionary<Facility, IEnumerable<string>>();
        /// <summary>
        /// At most one property filter per facility; a later SetFilterProperties call for the same
        /// facility replaces the earlier one.
        /// </summary>
        private readonly Dictionary<Facility, Tuple<string, string>> _filterProperties = new Dictionary<Facility, Tuple<string, string>>();
        /// <summary>
        /// Keyed by appender name, so adding a second appender with the same name replaces the
        /// first and its facility.
        /// </summary>
        private readonly Dictionary<string, Tuple<Facility, XElement>> _customAppenders = new Dictionary<string, Tuple<Facility, XElement>>();

        public ConfigurationAppender(Func<IConfigurationUtil, IAppenderXelementCreator> appenderXelementCreatorProvider, ILoggerXelementCreator loggerXelementCreator, IConfigurationUtil configurationUtil, IThresholdUtil thresholdUtil)
        {
            Utility.ParameterUtility.CheckNotNull(appenderXelementCreatorProvider, "appenderXelementCreatorProvider");
            Utility.ParameterUtility.CheckNotNull(loggerXelementCreator, "loggerXelementCreator");
            Utility.ParameterUtility.CheckNotNull(configurationUtil, "configurationUtil");
            Utility.ParameterUtility.CheckNotNull(configurationUtil, "thresholdUtil");

            // The appender element creator is built here from the supplied factory, so it shares
            // this instance's IConfigurationUtil.
            _appenderXelementCreator = appenderXelementCreatorProvider.Invoke(configurationUtil);
            _loggerXelementCreator = loggerXelementCreator;
            _configurationUtil = configurationUtil;
            _thresholdUtil = thresholdUtil;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void Process(LogConfiguration data)
        {
            // Local config is not valid or is empty => set to log4net element
            if (!data.IsLocalConfigValid || data.ConfigurationElement == null)
            {
                // An invalid local configuration is discarded entirely rather than partially
                // reused.
                data.ConfigurationElement = new XElement("log4net");
            }

            // Local config is only config => set to log4net
            if (data.ConfigurationElement.Name.LocalName == null
                || data.ConfigurationElement.Name.LocalName.Equals("configuration", StringComparison.OrdinalIgnoreCase))
            {
                // Renaming the configuration wrapper made by AppenderConfigurationParser turns the
                // local appender into a direct child of log4net, next to the generated ones.
                data.ConfigurationElement.Name = "log4net"; 
            }

            if (_configurationUtil.IsLoggingToFileEnabled)
            {
                // Creating all base appenders
                foreach (LogAppenderSetup appender in _baseConfigurations)
                {
                    IEnumerable<string> propertyColumns;
                    // TryGetValue leaves null when nothing was set for the facility, and the
                    // creator's optional parameters accept that null.
                    _additionalColumns.TryGetValue(appender.Facility, out propertyColumns);
                    Tuple<string, string> filterProperty;
                    _filterProperties.TryGetValue(appender.Facility, out filterProperty);
                    data.ConfigurationElement.Add(_appenderXelementCreator.Create(appender.Facility, appender.FacilityConfig, appender.Name, propertyColumns, filterProperty));
                }

                // Add defined appenders
                foreach (var customAppender in _customAppenders.Values)
                {
                    // Only the first child node of each stored element is added, so the stored
                    // element acts as a wrapper around a single appender.
                    data.ConfigurationElement.Add(customAppender.Item2.FirstNode);
                }

                // Create a logger for each facility that has appenders
                foreach (Facility facility in Enum.GetValues(typeof(Facility)))
                {
                    // Base appender names come first, then custom ones, which fixes the order of
                    // appender-ref entries in the logger.
                    var appenderNames = new List<string>(_baseConfigurations.Where(app => app.Facility == facility).Select(app => app.Name));
                    appenderNames.AddRange(_customAppenders.Where(kvp => kvp.Value.Item1 == facility).Select(kvp => kvp.Key));
                    // Facilities with no appenders get no logger at all, rather than an empty one.
                    if (appenderNames.Count == 0)
                    {
                        continue;
                    }

                    // This runs after the base and custom appenders were added to the
                    // configuration element. When local configuration is valid, the threshold
                    // calculation therefore also sees those added appenders inside that element.
                    QSLogLevel maxThreshold = CalculateLogLevelForLogger(data, facility);

                    var loggerElement = _loggerXelementCreator.Create(_configurationUtil.CreateLoggerName(facility), appenderNames, maxThreshold);

                    // Looks for loggers with the same name anywhere in the configuration,
                    // including ones that came from the local snippet.
                    var existingLoggers = data.ConfigurationElement.Descendants(loggerElement.Name.LocalName).Where(
                            l => l.Attribute("name") != null && l.Attribute("name").Value == loggerElement.Attribute("name").Value).ToList();

                    if (existingLoggers.Any())
                    {
                        // When a logger with that name already exists, the level and appender-ref
                        // children of the generated logger are appended to the last match instead
                        // of creating a duplicate logger.
                        existingLoggers.Last().Add(loggerElement.Descendants());
                    }
                    else
                    {
                        data.ConfigurationElement.Add(loggerElement);
                    }
                }
            }

            // Independent of file logging, so the remote appender and root element are added even
            // when no file appenders are generated.
            if (_configurationUtil.IsCentralizedLoggingEnabled)
            {
                string remoteLogAppenderName = _configurationUtil.GetBaseAppenderName("GarvovexCentralizedLogging");
                data.ConfigurationElement.Add(_appenderXelementCreator.CreateForRemotingLogging(remoteLogAppenderName));

                XElement rootElement = new XElement("root");
                XElement refElement = new XElement("appender-ref", new XAttribute("ref", remoteLogAppenderName));
                rootElement.Add(refElement);
                data.ConfigurationElement.Add(rootElement);
            }
        }

        /// <summary>
        /// Passes the local configuration element only when it is valid; an invalid or absent one
        /// contributes no thresholds.
        /// </summary>
        private QSLogLevel CalculateLogLevelForLogger(LogConfiguration data, Facility facility)
        {
            return _thresholdUtil.CreateThresholdValue(_baseConfigurations.Where(app => app.Facility == facility), _customAppenders.Values.Where(ca => ca.Item1 == facility).Select(ca => ca.Item2), data.IsLocalConfigValid ? data.ConfigurationElement : null);
        }

        public void SetBaseAppenders(IEnumerable<LogAppenderSetup> setups)
        {
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not affect this instance.
            _baseConfigurations = new List<LogAppenderSetup>(setups);
        }
               
        public IEnumerable<LogAppenderSetup> GetBaseAppenders() 
        {
            return _baseConfigurations;
        }

        public void AddCustomAppender(string appenderName, Facility facility, XElement xelement)
        {
            _customAppenders[appenderName] = new Tuple<Facility, XElement>(facility, xelement);
        }

        public IEnumerable<string> GetCurrentAppenderNames()
        {
            IEnumerable<string> baseAppenderNames = _baseConfigurations.Select(conf => conf.Name);
            IEnumerable<string> customAppenders = _customAppenders.Keys;
            // Union removes duplicates, so a name used by both a base and a custom appender
            // appears once.
            return baseAppenderNames.Union(customAppenders).ToList();
        }

        public void SetAdditionalColumns(Facility facility, IEnumerable<string> columns)
        {
            // Some additional columns can be set multiple time, should concat them all together but keep
            // them distinct (otherwise the order of columns might change after each set)
            if (_additionalColumns.ContainsKey(facility))
            {
                // ToList snapshots the existing columns, while Concat and Distinct stay deferred.
                // For example, existing ["A","B"] plus ["b","C"] yields ["A","B","C"], because "b"
                // matches "B" ignoring case and the first spelling is kept.
                _additionalColumns[facility] = _additionalColumns[facility].ToList().Concat(columns).Distinct(StringComparer.OrdinalIgnoreCase);
                return;
            }
            // The first call stores the caller's sequence as given; it is enumerated when the
            // appender element is created.
            _additionalColumns[facility] = columns;
        }

        public void SetFilterProperties(Facility facility, Tuple<string, string> property)
        {
            _filterProperties[facility] = property;
        }
    }
}
