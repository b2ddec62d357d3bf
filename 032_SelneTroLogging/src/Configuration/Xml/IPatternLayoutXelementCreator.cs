/*
 * Builds a pattern layout XML element from an id, checksum and exception-encoding switches, a roll
 * threshold and a message length limit, plus optional headings and production-log flags.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;

namespace SelneTro.Logging.Configuration.Xml
{
    public interface IPatternLayoutXelementCreator
    {
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        XElement Create(string id, bool addChecksum, bool encodeExceptions, long rollThreshold, int messageMaxLength, IEnumerable<string> propertyHeadings = null, bool productionLog = false, bool auditProductionLog = false);
    }
}
