/*
 * Generates log4net appender XML elements. Create builds a rolling-file appender for a facility
 * from its LogFacilityConfig: an optional property filter, threshold, encoding, file path,
 * rollover limits and a pattern layout from IPatternLayoutXelementCreator.
 * CreateForRemotingLogging builds a buffered remote appender whose type and settings come entirely
 * from IConfigurationUtil. Every setting is written as a param or value element with attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using SelneTro.Logging.log4net.Appender;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.Configuration.Xml
{
    public class AppenderXelementCreator : IAppenderXelementCreator
    {
        private readonly IPatternLayoutXelementCreator _patternLayoutXelementCreator;
        private readonly IConfigurationUtil _configurationUtil;

        public AppenderXelementCreator(IPatternLayoutXelementCreator patternLayoutXelementCreator, IConfigurationUtil configurationUtil)
        {
            ParameterUtility.CheckNotNull(patternLayoutXelementCreator, "patternLayoutXElementCreator");
            ParameterUtility.CheckNotNull(configurationUtil, "configurationUtil");

            _patternLayoutXelementCreator = patternLayoutXelementCreator;
            _configurationUtil = configurationUtil;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
#pragma warning disable 618
        public XElement Create(Facility facility, LogFacilityConfig config, string appenderName, IEnumerable<string> propertyHeadings = null, Tuple<string, string> filterProperty = null)
#pragma warning restore 618
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            // Only these three facilities get the WriteFileSignature param added further down.
            bool addIdToHeader = facility == Facility.License || facility == Facility.AuditSecurity || facility == Facility.QixCounter;

            // The checksum flag picks the appender class, and the same flag is passed to the
            // layout so the rows carry checksum columns.
            var appenderType = config.AddChecksum ? typeof(QSChecksumRollingFileAppender) : typeof(QSRollingFileAppender);
            var appenderElement = new XElement("appender", new XAttribute("name", appenderName), new XAttribute("type", appenderType));

            // With a filter property, the appender accepts only events whose property matches.
            // log4net evaluates filters in order, so a matching PropertyFilter accepts the event
            // and the trailing DenyAllFilter rejects every event that did not match.
            if (filterProperty != null)
            {
                var filterElement = new XElement("filter", new XAttribute("type", typeof(global::log4net.Filter.PropertyFilter)));
                filterElement.Add(CreateNewParamXelement("key", filterProperty.Item1));
                filterElement.Add(CreateNewParamXelement("stringtomatch", filterProperty.Item2));
                filterElement.Add(CreateNewParamXelement("acceptonmatch", "true"));
                appenderElement.Add(filterElement);

                appenderElement.Add(new XElement("filter", new XAttribute("type", typeof(global::log4net.Filter.DenyAllFilter))));
            }
            
            // The threshold is written in lower case, for example QSLogLevel.Debug becomes
            // "debug".
            appenderElement.Add(CreateNewParamXelement("threshold", GetLogLevelString(config.Threshold)));
            appenderElement.Add(CreateNewParamXelement("encoding", "utf-8"));

            appenderElement.Add(CreateNewParamXelement("file", _configurationUtil.GetLogFilePath(facility)));
            // Both numbers use the invariant culture so the output does not depend on the
            // machine's regional settings.
            appenderElement.Add(CreateNewParamXelement("maximumfiletime", config.MaxFileTime.ToString(CultureInfo.InvariantCulture)));
            // The size is always written in kilobytes, for example 1024 becomes "1024KB".
            appenderElement.Add(CreateNewParamXelement("maximumfilesize", config.MaxFileSize.ToString(CultureInfo.InvariantCulture) + "KB"));

            if (addIdToHeader)
            {
                appenderElement.Add(CreateNewParamXelement("WriteFileSignature", "true"));
            }

            // The appender name doubles as the layout id, which marks the start and stop checksum
            // tokens when checksums are on.
            appenderElement.Add(_patternLayoutXelementCreator.Create(appenderName, config.AddChecksum, config.HasExceptionColumn, config.SequenceLimit,
                config.MaxMessageLength, propertyHeadings, config.IsProductionLog, config.IsProductionAuditLog));

            return appenderElement;
        }

        public XElement CreateForRemotingLogging(string appenderName)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            Type appenderType = Type.GetType(_configurationUtil.CentralizedLoggingAppender);
            // ReSharper restore AssignNullToNotNullAttribute

            var appenderElement = new XElement("appender", new XAttribute("name", appenderName), new XAttribute("type", appenderType));

            // These settings use element names with a value attribute instead of the param form
            // used by Create.
            appenderElement.Add(new XElement("bufferSize", new XAttribute("value", _configurationUtil.CentralizedLoggingBufferSize)));
            appenderElement.Add(new XElement("sink", new XAttribute("value", _configurationUtil.RemoteLoggingSink)));
            // Lossy is written as false, so the buffer is never discarded when it fills.
            appenderElement.Add(new XElement("lossy", new XAttribute("value", false)));
            appenderElement.Add(new XElement("onlyFixPartialEventData", new XAttribute("value", false)));
            appenderElement.Add(new XElement("bufferFlushTimeout", new XAttribute("value", _configurationUtil.CentralizedLoggingTimeout)));

            return appenderElement;
        }

        /// <summary>
        /// Shared by every file appender setting: produces &lt;param name="..." value="..."/&gt;.
        /// </summary>
        private static XElement CreateNewParamXelement(string name, string value)
        {
            return new XElement("param",
             new XAttribute("name", name),
             new XAttribute("value", value));
        }

        private static string GetLogLevelString(QSLogLevel threshold)
        {
            return threshold.ToString().ToLowerInvariant();
        }
    }
}
