/*
 * Plain holder for an IQSLoggingConfiguration. QSLogManagerBase.SetConfiguration applies only the
 * properties that are non-null, so a property left null leaves that part of the logging setup as
 * it was. Only the last two properties have public setters.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.Logging
{
    public class DefaultLoggingConfiguration : IQSLoggingConfiguration
    {
        public ILogDataFacilityMapping AdditionalColumnsLogDataMapping { get; protected set; }
        public string LogConfigurationFilePath { get; protected set; }
        public IEnumerable<Tuple<Facility, IEnumerable<string>>> AdditionalColumns { get; protected set; }
        public IEnumerable<Tuple<Facility, Tuple<string, string>>> FilterProperties { get; protected set; }
        public IEnumerable<Tuple<Facility, long>> MaxFileSizes { get; protected set; }
        public IEnumerable<Tuple<Facility, string>> CustomAppenderConfigurations { get; set; }
        public IEnumerable<Tuple<string, object>> RepositoryProperties { get; set; }
    }
}
