/*
 * Builds a logger XML element naming its appenders and a QSLogLevel.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SelneTro.Logging.Configuration.Xml
{
    public interface ILoggerXelementCreator
    {
        XElement Create(string loggerName, IEnumerable<string> appenders, QSLogLevel value);
    }
}
