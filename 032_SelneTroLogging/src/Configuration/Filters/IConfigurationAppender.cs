using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SelneTro.Logging.Configuration.Filters
{
    /// <summary>
    /// Builds the log4net configuration from the base appenders, the custom appenders, the
    /// additional columns and the filter properties of each facility.
    /// </summary>
    public interface IConfigurationAppender : IFilter
    {
        void SetBaseAppenders(IEnumerable<LogAppenderSetup> setups);

        IEnumerable<LogAppenderSetup> GetBaseAppenders();

        void AddCustomAppender(string appenderName, Facility facility, XElement xelement);

        void SetAdditionalColumns(Facility facility, IEnumerable<string> columns);

        void SetFilterProperties(Facility facility, Tuple<string, string> property);
    }
}
