using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using SelneTro.Logging.Configuration;

namespace SelneTro.Logging
{
    /// <summary>
    /// Interface for accessing both log4net types and IQSLog.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Nested contexts (NDC) and mapped contexts (MDC) define additional information which gets logged with <see cref="IQSLog"/>.
    /// The custom columns is a way to add additional information to the log event that is included in the extraLoggingColumns column
    /// in the ProductionActivity table. The custom columns are defined per facility.
    /// </para>
    /// </remarks>
    public interface IQSLogManagerBase
    {
        /// <summary>
        /// Looks up an existing logger without creating one.
        /// </summary>
        IQSLog Exists(string name);
        IQSLog Exists(string domain, string name);
        IQSLog Exists(Assembly assembly, string name);

        IQSLog[] GetCurrentLoggers();
        IQSLog[] GetCurrentLoggers(string domain);
        IQSLog[] GetCurrentLoggers(Assembly assembly);
        /// <summary>
        /// Loggers are requested per facility so each facility gets its own appenders.
        /// </summary>
        IQSLog GetLogger(Facility facility, string name);

        IQSLog GetLogger(Facility facility, string domain, string name);

        IQSLog GetLogger(Facility facility, Assembly assembly, string name);

        IQSLog GetLogger(Facility facility, Type type);

        IQSLog GetLogger(Facility facility, string domain, Type type);

        IQSLog GetLogger(Facility facility, Assembly assembly, Type type);

        IGlobalContext GlobalContext { get; }

        IThreadContext ThreadContext { get; }

        ILogicalThreadContext LogicalThreadContext { get; }

        /// <summary>
        /// Additional columns are set per facility and go into the extra logging column.
        /// </summary>
        void SetAdditionalColumns(Facility facility, IEnumerable<string> columns);

        void SetAdditionalColumns(ILogDataFacilityMapping config);

        void SetFilterProperties(IEnumerable<Tuple<Facility, Tuple<string, string>>> filterProperties);

        /// <summary>
        /// Replaces the per-facility settings.
        /// </summary>
        void SetFacilityConfiguration(IDictionary<Facility, LogFacilityConfig> config);

        /// <summary>
        /// Applies a whole configuration at once, overriding the current file.
        /// </summary>
        void SetConfiguration(IQSLoggingConfiguration config);

        void SetCustomAppenderConfiguration(IEnumerable<Tuple<Facility, string>> xmlAppenderConfigurations);

        void SetRepositoryProperties(IEnumerable<Tuple<string, object>> repositoryProperties);

        void SetLogConfigurationFilePath(string path);

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        string GetLogConfigurationFilePath();

        void SetLogFilePath(string path);

        string LogFilePath { get; }

        IDictionary<Facility, LogFacilityConfig> DefaultLogSettings { get; }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IDictionary<Facility, LogFacilityConfig> GetFacilityConfiguration();

        void SetSignatureAlgorithm(IDigestAlgorithm signatureAlgorithm);

        void SetChecksumAlgorithm(IDigestAlgorithm checksumAlgorithm);

        /// <summary>
        /// Sets the level used when appenders write to log4net, per facility.
        /// </summary>
        void SetLogLevel(IDictionary<Facility, QSLogLevel> loglevels);
    }
}
