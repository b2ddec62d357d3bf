/*
 * Builds structured production log entries for a service and writes each one through a logger
 * taken from a log manager. Initiate records the calling service, and it must run before logging
 * while the production log is enabled. Every public Add overload narrows to one full-argument
 * overload per log kind. That overload turns the request into LogParameter records (manager,
 * facility, type, level) and passes them to GenericLogCreate, which builds facility-specific log
 * data for each record and dispatches it by level. Overloads taking an ICallContext first condense
 * it into a CallContextSummary whose defaults fill any missing values.
 */
namespace SelneTro.Common.Logging
{
    using System;
    using System.Collections.Generic;

    using SelneTro.Common.Communication.REST.Server;
    using SelneTro.Logging;

    /// <summary>
    /// Keeps no per-call state; the two properties set by Initiate are read on every write.
    /// </summary>
    public class LogMaster : ILogMaster
    {
        /// <summary>
        /// Fallback values that CallContextSummary starts from; ZERO also replaces all-empty GUID
        /// ids in PopulateLogData.
        /// </summary>
        private const string INTERNAL = "INTERNAL";

        private const string SYSTEM = "System";

        private const string NOT_AVAILABLE = "Not available";

        private const string ZERO = "0";

        /// <summary>
        /// Result text used by the short overloads that report a success with result code 0.
        /// </summary>
        private const string SUCCESS = "Success";

        /// <summary>
        /// GenericLogCreate throws while this equals GarvovexService.Undefined, and each log data
        /// object records it as the service column.
        /// </summary>
        public GarvovexService UsedByService { get; private set; }

        /// <summary>
        /// When set, CreateLogParameter uses it in preference to any manager passed in a call.
        /// </summary>
        public IQSLogManager DefaultLogManager { get; private set; }

        /// <summary>
        /// Can be called again to change either value; with a null default manager every later call
        /// depends on its own logManager argument.
        /// </summary>
        public void Initiate(GarvovexService garvovexService, IQSLogManager defaultLogManager = null)
        {
            this.UsedByService = garvovexService;
            this.DefaultLogManager = defaultLogManager;
        }

        /// <summary>
        /// Full-argument service overload that all other AddServiceLogging overloads reach; it
        /// writes exactly one ServiceService entry at the given level.
        /// </summary>
        public void AddServiceLogging(
            IQSLogManager logManager, 
            Type type, 
            QSLogLevel logLevel, 
            string userDirectory, 
            string userId, 
            string origin, 
            string proxySessionId, 
            string proxyPackageId, 
            string requestSequenceId, 
            string objectId, 
            string objectName, 
            string commandSignature, 
            string context, 
            UseCase useCase, 
            int resultCode, 
            string resultText, 
            string message, 
            Exception exception = null)
        {
            var logParameters = new[] { this.CreateLogParameter(logManager, Facility.ServiceService, type, logLevel) };
            this.GenericLogCreate(logParameters, userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, context, useCase, resultCode, resultText, message, exception);
        }

        /// <summary>
        /// User, origin, proxy ids, request sequence id and command signature come from the
        /// context; a null context yields the summary defaults INTERNAL, System, Not available and
        /// "0".
        /// </summary>
        public void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel, ICallContext callContext, string objectId, string objectName, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null)
        {
            CallContextSummary callContextSummary = this.GetCallContextSummary(callContext);

            this.AddServiceLogging(logManager, type, logLevel, callContextSummary.UserDirectory, callContextSummary.UserId, callContextSummary.Origin, callContextSummary.ProxySessionId, callContextSummary.ProxyPackageId, callContextSummary.RequestSequenceId, objectId, objectName, callContextSummary.CommandSignature, context, useCase, resultCode, resultText, message, exception);
        }

        /// <summary>
        /// Same as the previous overload, except that the explicit requestSequenceId replaces the
        /// one held by the call context.
        /// </summary>
        public void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel, ICallContext callContext, string objectId, string objectName, string requestSequenceId, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null)
        {
            CallContextSummary callContextSummary = this.GetCallContextSummary(callContext);

            this.AddServiceLogging(logManager, type, logLevel, callContextSummary.UserDirectory, callContextSummary.UserId, callContextSummary.Origin, callContextSummary.ProxySessionId, callContextSummary.ProxyPackageId, requestSequenceId, objectId, objectName, callContextSummary.CommandSignature, context, useCase, resultCode, resultText, message, exception);
        }

        public void AddServiceLogging(IQSLogManager logManager, Type type, UseCase useCase, string message)
        {
            // Resolves to the call-context overload with a null context, so the result is an Info
            // entry with code 0, text Success and all summary defaults.
            this.AddServiceLogging(logManager, type, QSLogLevel.Info, null, null, null, null, useCase, 0, SUCCESS, message, null);
        }

        public void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null)
        {
            // Passes null for context, object id, name and context text, so only use case, result,
            // message and exception carry caller data.
            this.AddServiceLogging(logManager, type, logLevel, null, null, null, null, useCase, resultCode, resultText, message, exception);
        }

        /// <summary>
        /// Always writes an AuditActivityService entry at Info; with isErrorLogging it also writes
        /// a ServiceService entry at errorLogLevel from the same data, listed second and so written
        /// second.
        /// </summary>
        public void AddAuditActivityLogging(IQSLogManager logManager, Type type, string userDirectory, string userId, string origin, string proxySessionId, string proxyPackageId, string requestSequenceId, string objectId, string objectName, string commandSignature, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null, bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error)
        {
            List<LogParameter> logParameters = new List<LogParameter> { this.CreateLogParameter(logManager, Facility.AuditActivityService, type) };

            if (isErrorLogging)
            {
                logParameters.Add(this.CreateLogParameter(logManager, Facility.ServiceService, type, errorLogLevel));
            }

            this.GenericLogCreate(logParameters, userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, context, useCase, resultCode, resultText, message, exception);
        }

        public void AddAuditActivityLogging(IQSLogManager logManager, Type type, ICallContext callContext, string objectId, string objectName, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null, bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error)
        {
            CallContextSummary callContextSummary = this.GetCallContextSummary(callContext);

            // Passes the context on unchanged with its own request sequence id, so the next
            // overload summarizes the context a second time.
            this.AddAuditActivityLogging(logManager, type, callContext, objectId, objectName, callContextSummary.RequestSequenceId, context, useCase, resultCode, resultText, message, exception, isErrorLogging, errorLogLevel);
        }

        public void AddAuditActivityLogging(IQSLogManager logManager, Type type, ICallContext callContext, string objectId, string objectName, string requestSequenceId, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null, bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error)
        {
            CallContextSummary callContextSummary = this.GetCallContextSummary(callContext);

            this.AddAuditActivityLogging(logManager, type, callContextSummary.UserDirectory, callContextSummary.UserId, callContextSummary.Origin, callContextSummary.ProxySessionId, callContextSummary.ProxyPackageId, requestSequenceId, objectId, objectName, callContextSummary.CommandSignature, context, useCase, resultCode, resultText, message, exception, isErrorLogging, errorLogLevel);
        }

        /// <summary>
        /// Security counterpart of the activity overload with the same two-entry rule; only this
        /// path passes securityClass and the client host address on, and only AuditSecurityLogData
        /// uses them.
        /// </summary>
        public void AddAuditSecurityLogging(IQSLogManager logManager, Type type, string userDirectory, string userId, string origin, string proxySessionId, string proxyPackageId, string requestSequenceId, string objectId, string objectName, string commandSignature, string context, UseCase useCase, int resultCode, string resultText, SecurityClass securityClass, string clientHostAdress, string message, Exception exception = null, bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error)
        {
            List<LogParameter> logParameters = new List<LogParameter> { this.CreateLogParameter(logManager, Facility.AuditSecurityService, type) };

            if (isErrorLogging)
            {
                logParameters.Add(this.CreateLogParameter(logManager, Facility.ServiceService, type, errorLogLevel));
            }

            this.GenericLogCreate(logParameters, userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, context, useCase, resultCode, resultText, message, exception, securityClass, clientHostAdress);
        }

        public void AddAuditSecurityLogging(IQSLogManager logManager, Type type, ICallContext callContext, SecurityClass securityClass, string clientHostAddress, string objectId, string objectName, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null, bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error)
        {
            CallContextSummary callContextSummary = this.GetCallContextSummary(callContext);

            this.AddAuditSecurityLogging(logManager, type, callContextSummary.UserDirectory, callContextSummary.UserId, callContextSummary.Origin, callContextSummary.ProxySessionId, callContextSummary.ProxyPackageId, callContextSummary.RequestSequenceId, objectId, objectName, callContextSummary.CommandSignature, context, useCase, resultCode, resultText, securityClass, clientHostAddress, message, exception, isErrorLogging, errorLogLevel);
        }

        public void AddAuditSecurityLogging(IQSLogManager logManager, Type type, SecurityClass securityClass, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null, bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error)
        {
            // Resolves to the call-context overload with a null context and null client host
            // address, object id, object name and context.
            this.AddAuditSecurityLogging(logManager, type, null, securityClass, null, null, null, null, useCase, resultCode, resultText, message, exception, isErrorLogging, errorLogLevel);
        }

        public void AddAuditSecurityLogging(IQSLogManager logManager, Type type, SecurityClass securityClass, UseCase useCase, string message)
        {
            // Logs a success with code 0 and text Success, with no exception and no extra service
            // entry.
            this.AddAuditSecurityLogging(logManager, type, null, securityClass, null, null, null, null, useCase, 0, SUCCESS, message);
        }

        /// <summary>
        /// Writes only the non-null arguments into AdditionalInfo, so an earlier value stays when
        /// its argument is null. The keys are the header names RESTLogEngine reads back when it
        /// logs a finished request, so values must be set before that runs.
        /// </summary>
        public void SetAdditionalInfoFields(ICallContext callContext, string objectId = null, string objectName = null, string successMessage = null)
        {
            if (objectId != null)
            {
                callContext.AdditionalInfo[ProductionLogData.HEADER_ADDITIONAL_FIELDS_OBJECT_ID] = objectId;
            }

            if (objectName != null)
            {
                callContext.AdditionalInfo[ProductionLogData.HEADER_ADDITIONAL_FIELDS_OBJECT_NAME] = objectName;
            }

            if (successMessage != null)
            {
                callContext.AdditionalInfo[ProductionLogData.HEADER_ADDITIONAL_FIELDS_SUCCESS_MESSAGE] = successMessage;
            }
        }

        /// <summary>
        /// Shared sink for every public overload. The enabled check runs before the initiation
        /// check, so an uninitiated instance only throws once production logging is on. Each
        /// LogParameter gets its own data object because the data class depends on the facility,
        /// while the message and exception are shared.
        /// </summary>
        private void GenericLogCreate(
            IEnumerable<LogParameter> logParameters, 
            string userDirectory, 
            string userId, 
            string origin, 
            string proxySessionId, 
            string proxyPackageId, 
            string requestSequenceId, 
            string objectId, 
            string objectName, 
            string commandSignature, 
            string context, 
            UseCase useCase, 
            int resultCode, 
            string resultText, 
            string message, 
            Exception exception = null, 
            SecurityClass securityClass = SecurityClass.Undefined, 
            string clientHostAddress = null)
        {
            if (!SelneTro.Logging.Configuration.ConfigurationUtil.ProductionCommonLogIsEnabled)
            {
                return;
            }

            if (this.UsedByService == GarvovexService.Undefined)
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "LogHelper not initiated. UsedByService is {0}", this.UsedByService));
            }

            foreach (LogParameter logParameter in logParameters)
            {
                ILogData logData = this.PopulateLogData(logParameter.Facility, userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, context, useCase, resultCode, resultText, securityClass, clientHostAddress);
                // The logger is requested for each entry from that record's manager, facility and
                // type.
                Log(logParameter.LogManager.GetLogger(logParameter.Facility, logParameter.ForType), logParameter.LogLevel, message, logData, exception);
            }
        }

        /// <summary>
        /// Maps the level onto the matching logger method; a level outside these five cases writes
        /// nothing.
        /// </summary>
        private static void Log(IQSLog log, QSLogLevel level, string message, ILogData logData, Exception ex = null)
        {
            switch (level)
            {
                case QSLogLevel.Info:
                    log.Info(logData, message, ex);
                    break;
                case QSLogLevel.Debug:
                    log.Debug(logData, message, ex);
                    break;
                case QSLogLevel.Warn:
                    log.Warn(logData, message, ex);
                    break;
                case QSLogLevel.Fatal:
                    log.Fatal(logData, message, ex);
                    break;
                case QSLogLevel.Error:
                    log.Error(logData, message, ex);
                    break;
            }
        }

        /// <summary>
        /// Applies the zero substitution to the proxy ids, then picks the data class by facility;
        /// any facility other than the three handled here throws ArgumentOutOfRangeException.
        /// </summary>
        private ILogData PopulateLogData(Facility facility, string userDirectory, string userId, string origin, string proxySessionId, string proxyPackageId, string requestSequenceId, string objectId, string objectName, string commandSignature, string context, UseCase useCase, int resultCode, string resultText, SecurityClass securityClass = SecurityClass.Undefined, string clientHostAddress = null)
        {
            // A GUID string equal to Guid.Empty becomes "0", the same value used when no id is
            // known; null and non-GUID strings pass through unchanged.
            if (IsEmptyGuid(proxySessionId))
            {
                proxySessionId = ZERO;
            }

            if (IsEmptyGuid(proxyPackageId))
            {
                proxyPackageId = ZERO;
            }

            switch (facility)
            {
                case Facility.AuditActivityService:
                    return new AuditActivityLogData(userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, this.UsedByService, context, useCase, resultCode, resultText);
                case Facility.AuditSecurityService:
                    return new AuditSecurityLogData(userDirectory, userId, origin, proxySessionId, proxyPackageId, securityClass, clientHostAddress, requestSequenceId, objectId, objectName, commandSignature, this.UsedByService, context, useCase, resultCode, resultText);
                case Facility.ServiceService:
                    return new ServiceLogData(userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, this.UsedByService, context, useCase, resultCode, resultText);
                default:
                    throw new ArgumentOutOfRangeException("facility");
            }
        }

        /// <summary>
        /// Starts from the summary defaults and overwrites them field by field. User directory and
        /// id are taken only when not blank, and origin falls back to Not available inside
        /// GetOrigin. Proxy session, request sequence id and command signature are copied even when
        /// null, while the package id stays "0" without a trace value.
        /// </summary>
        private CallContextSummary GetCallContextSummary(ICallContext callContext)
        {
            CallContextSummary result = new CallContextSummary();

            if (callContext != null)
            {
                if (!string.IsNullOrWhiteSpace(callContext.UserDirectory))
                {
                    result.UserDirectory = callContext.UserDirectory;
                }

                if (!string.IsNullOrWhiteSpace(callContext.UserId))
                {
                    result.UserId = callContext.UserId;
                }

                result.Origin = ProductionLogData.GetOrigin(callContext.Security);
                result.ProxySessionId = callContext.ProxySession;

                if (callContext.TraceValue != null)
                {
                    result.ProxyPackageId = callContext.TraceValue.Proxy;
                }

                result.RequestSequenceId = callContext.RequestSequenceId;
                result.CommandSignature = callContext.CommandSignature;
            }

            return result;
        }

        /// <summary>
        /// Throws only when neither manager exists; otherwise DefaultLogManager wins whenever it is
        /// set. The level defaults to Info, which is why audit entries are always written at Info.
        /// </summary>
        private LogParameter CreateLogParameter(IQSLogManager logManager, Facility facility, Type type, QSLogLevel logLevel = QSLogLevel.Info)
        {
            if (logManager == null && this.DefaultLogManager == null)
            {
                throw new ArgumentException("Both logManager and DefaultLogManager are null. Cannot create LogParameters!");
            }

            return new LogParameter
                       {
                           LogManager = this.DefaultLogManager ?? logManager,
                           Facility = facility,
                           ForType = type,
                           LogLevel = logLevel
                       };
        }

        /// <summary>
        /// True only for a string that parses as a GUID equal to Guid.Empty; null and unparsable
        /// input give false.
        /// </summary>
        private static bool IsEmptyGuid(string s)
        {
            Guid guid;

            if (Guid.TryParse(s, out guid))
            {
                return guid == Guid.Empty;
            }

            return false;
        }

        /// <summary>
        /// Holds the context values handed to the full-argument overloads; the constructor sets the
        /// fallbacks used when no context or no value is present.
        /// </summary>
        private class CallContextSummary
        {
            public string UserDirectory { get; set; }

            public string UserId { get; set; }

            public string Origin { get; set; }

            public string ProxySessionId { get; set; }

            public string ProxyPackageId { get; set; }

            public string RequestSequenceId { get; set; }

            public string CommandSignature { get; set; }

            public CallContextSummary()
            {
                this.UserDirectory = INTERNAL;
                this.UserId = SYSTEM;
                this.Origin = NOT_AVAILABLE;
                this.ProxySessionId = ZERO;
                this.ProxyPackageId = ZERO;
                this.RequestSequenceId = ZERO;
                this.CommandSignature = null;
            }
        }

        /// <summary>
        /// One planned entry: the manager and facility to write to, the type the logger is
        /// requested for, and the level.
        /// </summary>
        private class LogParameter
        {
            public IQSLogManager LogManager { get; set; }

            public Type ForType { get; set; }

            public QSLogLevel LogLevel { get; set; }

            public Facility Facility { get; set; }

            public LogParameter()
            {
                this.LogLevel = QSLogLevel.Info;
            }
        }
    }
}
