/*
 * Supplies a logger manager whose every GetLogger overload returns one shared DummyLog, so all
 * logging obtained through it is discarded whatever facility, name, domain, assembly or type is
 * requested. Most configuration setters do nothing. Only the facility configuration and the log
 * file path are stored, and their getters return what was last set. The context properties are
 * never assigned in this class and stay null.
 */
namespace Garvovex.Engine.Communication.IocOverride
{
    using System.Collections.Generic;
    using System.Reflection;

    using SelneTro.Logging;

    /// <summary>
    /// This is an implementation of the IQSLogManager interface.
    /// </summary>
    internal class DummyLogManager : IQSLogManager
    {
        /// <summary>
        /// Static and created once, so every manager instance and every GetLogger call share the
        /// same logger; DummyLog has no fields, so sharing it needs no synchronisation.
        /// </summary>
        private static readonly DummyLog Log = new DummyLog(); 

        public IGlobalContext GlobalContext { get; private set; }
        public IThreadContext ThreadContext { get; private set; }
        public ILogicalThreadContext LogicalThreadContext { get; private set; }
        public string LogFilePath { get; private set;}
        public IDictionary<Facility, LogFacilityConfig> DefaultLogSettings { get; private set; }

        /// <summary>
        /// The arguments are not examined, so a null or unknown facility or name still yields the
        /// shared logger rather than an exception.
        /// </summary>
        public IQSLog GetLogger(Facility facility, string name)
        {
            return Log;
        }

        public IQSLog GetLogger(Facility facility, string domain, string name)
        {
            return Log;
        }

        public IQSLog GetLogger(Facility facility, Assembly assembly, string name)
        {
            return Log;
        }

        public IQSLog GetLogger(Facility facility, System.Type type)
        {
            return Log;
        }

        public IQSLog GetLogger(Facility facility, string domain, System.Type type)
        {
            return Log;
        }

        public IQSLog GetLogger(Facility facility, Assembly assembly, System.Type type)
        {
            return Log;
        }

        public void SetAdditionalColumns(Facility facility, IEnumerable<string> columns)
        {
        }

        public void SetAdditionalColumns(IDictionary<Facility, ILogData> config)
        {
        }

        public void SetAdditionalColumns(ILogDataFacilityMapping config)
        {
        }

        public void SetFilterProperties(IEnumerable<System.Tuple<Facility, System.Tuple<string, string>>> filterProperties)
        {
        }

        /// <summary>
        /// Keeps the caller's dictionary reference rather than a copy, so later changes the caller
        /// makes to it show up in GetFacilityConfiguration.
        /// </summary>
        public void SetFacilityConfiguration(IDictionary<Facility, LogFacilityConfig> config)
        {
            DefaultLogSettings = config;
        }

        public void SetConfiguration(IQSLoggingConfiguration config)
        {
        }

        public void SetCustomAppenderConfiguration(Facility facility, string xmlAppenderConfiguration)
        {
        }

        public void SetLogConfigurationFilePath(string path)
        {
        }

        /// <summary>
        /// Returns the value stored by SetLogFilePath, not anything passed to
        /// SetLogConfigurationFilePath, and null until SetLogFilePath has been called.
        /// </summary>
        public string GetLogConfigurationFilePath()
        {
            return LogFilePath;
        }

        public void SetLogFilePath(string path)
        {
            LogFilePath = path;
        }

        public IDictionary<Facility, LogFacilityConfig> GetFacilityConfiguration()
        {
            return DefaultLogSettings;
        }

        public void SetSignatureAlgorithm(IDigestAlgorithm signatureAlgorithm)
        {
        }

        public void SetChecksumAlgorithm(IDigestAlgorithm checksumAlgorithm)
        {
        }

        /// <summary>
        /// The requested levels are discarded, so the shared logger's level flags keep their fixed
        /// values whatever is set here.
        /// </summary>
        public void SetLogLevel(IDictionary<Facility, QSLogLevel> loglevels)
        {
        }
    }
}
