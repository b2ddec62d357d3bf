/*
 * Works out the lowest log level that any appender for one facility can pass, for use as a
 * logger's level. It gathers threshold param values from custom appender XML, from the local
 * configuration and from the base setups. It then returns the first QSLogLevel value, in enum
 * order, that occurs among them. Any appender lacking a threshold param forces the result to
 * Debug.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SelneTro.Logging.Configuration.Filters
{
    public class ThresholdUtil : IThresholdUtil
    {

        public QSLogLevel CreateThresholdValue(IEnumerable<LogAppenderSetup> baseConfigurations, IEnumerable<XElement> customAppenderXmlConfigs, XElement localConfig = null)
        {
            List<QSLogLevel> thresholds = new List<QSLogLevel>();

            IList<QSLogLevel> logLevels;
            foreach (var customAppenderXmlConfig in customAppenderXmlConfigs)
            {
                if (!ParseThreasholdValueFromCustomAppender(customAppenderXmlConfig, out logLevels))
                {
                    // One appender without a readable threshold ends the search early with Debug,
                    // regardless of the other appenders.
                    return QSLogLevel.Debug;
                }
                thresholds.AddRange(logLevels);
            }

            if (localConfig != null)
            {
                if (!ParseThreasholdValueFromCustomAppender(localConfig, out logLevels))
                {
                    return QSLogLevel.Debug;
                }
                thresholds.AddRange(logLevels);
            }

            // Base setups always carry a threshold in their facility config, so they never trigger
            // the Debug fallback.
            thresholds.AddRange(baseConfigurations.Select(conf => conf.FacilityConfig).Select(facConfig => facConfig.Threshold));

            // Enum.GetValues returns the members in ascending order of their underlying values, so
            // the first match is the member with the smallest underlying value among those
            // collected.
            foreach (QSLogLevel level in Enum.GetValues(typeof(QSLogLevel)))
            {
                if (thresholds.Any(threshold => threshold == level))
                {
                    return level;
                }
            }

            // Reached only when no thresholds were collected, for example when there are no
            // appenders and no local configuration.
            return QSLogLevel.Off;
        }

        /// <summary>
        /// Only direct appender children of the given element are inspected; nested appenders are
        /// not.
        /// </summary>
        public bool ParseThreasholdValueFromCustomAppender(XElement configurationElement, out IList<QSLogLevel> logLevels)
        {
            logLevels = new List<QSLogLevel>();

            var appenderElements = configurationElement.Elements("appender").ToList();
            if (!appenderElements.Any())
            {
                // An element with no appender children contributes nothing and counts as success.
                return true;
            }

            // Collects the value attribute, matched case-insensitively, of every param child named
            // "threshold" across all appender elements.
            var thresholdValues = appenderElements.Elements("param").Where(
                    el => el.Attribute("name") != null && "threshold".Equals(el.Attribute("name").Value,
                        StringComparison.OrdinalIgnoreCase)).Attributes()
                .Where(at => "value".Equals(at.Name.LocalName, StringComparison.OrdinalIgnoreCase))
                .Select(at => at.Value).ToList();

            // For example, two appenders with only one threshold param between them give 2 > 1, so
            // the method returns false and the caller falls back to Debug.
            if (appenderElements.Count() > thresholdValues.Count())
            {
                return false;
            }

            foreach (string thresholdValue in thresholdValues)
            {
                QSLogLevel logLevel;

                // Parsing ignores case, so "INFO" and "info" read the same, and a value that names
                // no level counts as Debug.
                logLevels.Add(Enum.TryParse(thresholdValue, true, out logLevel) ? logLevel : QSLogLevel.Debug);
            }

            return true;
        }
    }
}
