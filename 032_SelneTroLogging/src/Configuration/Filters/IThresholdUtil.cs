/*
 * Derives a single QSLogLevel threshold from base appender setups, custom appender XML elements
 * and an optional local configuration element that defaults to null.
 */
using SelneTro.Logging.Configuration.Xml;
using System.Collections.Generic;
using System.Xml.Linq;
using SelneTro.Logging.Configuration.Filters;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.Configuration.Filters
{
    public interface IThresholdUtil
    {
        QSLogLevel CreateThresholdValue(IEnumerable<LogAppenderSetup> baseConfigurations, IEnumerable<XElement> customAppenderXmlConfigs, XElement localConfig = null);
    }
}
