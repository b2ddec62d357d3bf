using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using SelneTro.Logging.Configuration;

namespace SelneTro.Logging
{
    /// <summary>
    /// Interface for accessing Garvovex Logging.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Nested contexts (NDC) and mapped contexts (MDC) define additional information which gets logged with <see cref="IQSLog"/>.
    /// The custom columns is a way to add additional information to the log event that is included in the extraLoggingColumns column
    /// in the ProductionActivity table. The custom columns are defined per facility.
    /// </para>
    /// </remarks>
    public interface IQSLogManager
    {
        /// <summary>
        /// Returns a logger defined by the specified  Facility and name.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> facility the logger belongs to.</param>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The <see cref="IQSLog" />of given name.</returns>
        IQSLog GetLogger(Facility facility, string name);

        /// <summary>
        /// Returns a logger defined by the specified  Facility and name.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> facility the logger belongs to.</param>
        /// <param name="domain">The domain name of the logger</param>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The <see cref="IQSLog" />of given name.</returns>
        IQSLog GetLogger(Facility facility, string domain, string name);

        /// <summary>
        /// Returns a logger defined by the specified <see cref="Facility"/> facility and arbitrary name.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> facility the logger belongs to.</param>
        /// <param name="assembly">The <see cref="Assembly" />the logger belongs to.</param>
        /// <param name="name">The name of the logger to retrieve.</param>
        /// <returns>The <see cref="IQSLog" />of given name.</returns>
        IQSLog GetLogger(Facility facility, Assembly assembly, string name);

        /// <summary>
        /// Returns a logger defined by the specified <see cref="Facility"/> facility and type.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> facility the logger belongs to.</param>
        /// <param name="type">The logger type returned is based on this type argument.</param>
        /// <returns>The <see cref="IQSLog" />of given name.</returns>
        IQSLog GetLogger(Facility facility, Type type);

        /// <summary>
        /// Returns a logger defined by the specified  Facility and arbitrary name.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> facility the logger belongs to.</param>
        /// <param name="domain">The domain name of the logger</param>
        /// <param name="type">The logger type returned is based on this type argument.</param>
        /// <returns>The <see cref="IQSLog" />of given name.</returns>
        IQSLog GetLogger(Facility facility, string domain, Type type);

        /// <summary>
        /// Returns a logger defined by the specified <see cref="Facility"/> facility and type.
        /// </summary>
        /// <param name="facility">The <see cref="Facility"/> facility the logger belongs to.</param>
        /// <param name="assembly">The <see cref="Assembly" />the logger belongs to.</param>
        /// <param name="type">The logger type returned is based on this type argument.</param>
        /// <returns>The <see cref="IQSLog" />of given name.</returns>
        IQSLog GetLogger(Facility facility, Assembly assembly, Type type);

        /// <summary>
        /// Gets the global context. <see cref="IGlobalContext">Read more</see>
        /// </summary>
        /// <value>
        /// The global context.
        /// </value>
        IGlobalContext GlobalContext { get; }


        /// <summary>
        /// Gets the thread context. <see cref="IThreadContext">Read more</see>
        /// </summary>
        /// <value>
        /// The thread context.
        /// </value>
        IThreadContext ThreadContext { get; }

        /// <summary>
        /// Gets the  LogicalThreadContext. <see cref="ILogicalThreadContext">Read more</see>
        /// </summary>
        /// <value>
        /// The  Logical thread context.
        /// </value>
        ILogicalThreadContext LogicalThreadContext { get; }

        /// <summary>
        /// Set additional columns to be logged together with other values (ie type of logdataprovider name).
        /// </summary>
        /// <param name="facility">the facility the columns are set for</param>
        /// <param name="columns">The additional columns to be saved to the logging configuration file</param>
        void SetAdditionalColumns(Facility facility, IEnumerable<string> columns);

        /// <summary>
        /// Set additional columns to be logged together with other values (ie type of logdataprovider name).
        /// </summary>
        /// <param name="config">The additional columns to be saved to the logging configuration file</param>
        void SetAdditionalColumns(ILogDataFacilityMapping config);

        /// <summary>
        /// Sets the filter tags.
        /// 
        /// This will remove the ones that are not in the collection.
        /// </summary>
        /// <param name="filterProperties">The filter properties.</param>
        /// <remarks>Sets the filter tags in the logging configuration file. This makes it possible
        /// to filter the log based on facility.</remarks>
        void SetFilterProperties(IEnumerable<Tuple<Facility, Tuple<string, string>>> filterProperties);

        /// <summary>
        /// Sets the configuration.
        /// This will override the entire file
        /// </summary>
        /// <param name="config">The configuration.</param>
        void SetConfiguration(IQSLoggingConfiguration config);

        /// <summary>
        /// Sets the log configuration file path.
        /// </summary>
        /// <param name="path">The path.</param>
        void SetLogConfigurationFilePath(string path);

        /// <summary>
        /// Gets the log configuration file path.
        /// </summary>
        /// <returns>The log configuration file path</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        string GetLogConfigurationFilePath();

        /// <summary>
        /// Sets the log file path.
        /// </summary>
        /// <param name="path">The path.</param>
        void SetLogFilePath(string path);

        /// <summary>
        /// Gets the log file path.
        /// </summary>
        string LogFilePath { get; }

        /// <summary>
        /// Sets the signature algorithm.
        /// </summary>
        void SetSignatureAlgorithm(IDigestAlgorithm signatureAlgorithm);

        /// <summary>
        /// Sets the checksum algorithm.
        /// </summary>
        void SetChecksumAlgorithm(IDigestAlgorithm checksumAlgorithm);

        /// <summary>
        /// sets the loglevel for the writing to log4net the facility.
        /// This loglevel will be used when the appender log data to log4net.
        /// </summary>
        void SetLogLevel(IDictionary<Facility, QSLogLevel> loglevels);
    }
}
