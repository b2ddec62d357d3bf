/*
 * Builds appender XML elements. One form builds an appender for a facility from its
 * LogFacilityConfig and appender name, with optional property headings and one optional filter
 * property tuple. The other builds an appender for remote logging from only a name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SelneTro.Logging;
using SelneTro.Logging.Configuration;
using SelneTro.Logging.Configuration.Xml;

namespace SelneTro.Logging.Configuration.Xml
{
    public interface IAppenderXelementCreator
    {
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        XElement Create(Facility facility, LogFacilityConfig config, string appenderName, IEnumerable<string> propertyHeadings = null, Tuple<string, string> filterProperty = null);
        XElement CreateForRemotingLogging(string appenderName);
    }
}
