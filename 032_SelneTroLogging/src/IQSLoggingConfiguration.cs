/*
 * Bundles a complete logging configuration: the configuration file path, per-facility additional
 * columns, filter properties and maximum file sizes, and a column data mapping. Custom appender
 * XML and repository properties are also settable.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.Logging
{
    public interface IQSLoggingConfiguration
    {
        ILogDataFacilityMapping AdditionalColumnsLogDataMapping { get; }
        string LogConfigurationFilePath { get; }
        IEnumerable<Tuple<Facility, IEnumerable<string>>> AdditionalColumns { get; }
        IEnumerable<Tuple<Facility, Tuple<string, string>>> FilterProperties { get; }
        IEnumerable<Tuple<Facility, long>> MaxFileSizes { get; }
        IEnumerable<Tuple<Facility, string>> CustomAppenderConfigurations { get; set; }
        IEnumerable<Tuple<string, object>> RepositoryProperties { get; set; }
    }
}
