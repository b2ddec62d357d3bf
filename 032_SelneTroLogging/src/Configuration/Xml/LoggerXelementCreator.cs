/*
 * Builds a log4net logger element with a lower-cased level and one appender-ref per appender name,
 * in the order given. For example, name "X", appenders ["a","b"] and Debug give <logger
 * name="X"><level value="debug"/><appender-ref ref="a"/><appender-ref ref="b"/></logger>.
 */
using System.Xml.Linq;
using SelneTro.Logging.Utility;
using System.Collections.Generic;

namespace SelneTro.Logging.Configuration.Xml
{
    public class LoggerXelementCreator : ILoggerXelementCreator
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public XElement Create(string loggerName, IEnumerable<string> appenders, QSLogLevel value)
        {
            XElement loggerElement = new XElement("logger", new XAttribute("name", loggerName));
            loggerElement.Add(new XElement("level", new XAttribute("value", value.ToString().ToLowerInvariant())));

            foreach (string appenderName in appenders)
            {
                loggerElement.Add(new XElement("appender-ref", new XAttribute("ref", appenderName)));
            }
            return loggerElement;
        }
    }
}
