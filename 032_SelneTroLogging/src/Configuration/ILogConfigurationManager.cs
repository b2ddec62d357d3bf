/*
 * Manages the logging configuration's lifecycle through start, stop and Dispose. It also provides
 * setters for per-facility settings, additional columns, filter properties and custom appender
 * XML, each keyed by Facility, and a getter for the current per-facility configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelneTro.Logging.Configuration.Xml;

namespace SelneTro.Logging.Configuration
{
    public interface ILogConfigurationManager
    {
        void StartConfigurationManager();
        void StopConfigurationManager();
        void SetConfiguration(IDictionary<Facility, LogFacilityConfig> config);
        void SetAdditionalColumns(IEnumerable<Tuple<Facility, IEnumerable<string>>> columns);
        void SetAdditionalColumns(ILogDataFacilityMapping config);
        void SetFilterProperties(IEnumerable<Tuple<Facility, Tuple<string, string>>> filterProperties);
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IDictionary<Facility, LogFacilityConfig> GetConfiguration();
        void SetCustomAppenderConfiguration(IEnumerable<Tuple<Facility, string>> xmlAppenderConfigurations);
        void Dispose();
    }
}
