/*
 * Central logging contract. It is initiated with a service and an optional default log manager,
 * then used to set extra info fields from a call context. It writes service, audit activity and
 * audit security entries through many overloads, which differ mainly in whether identity fields
 * are passed as separate strings or taken from an ICallContext. Two enums name the services and
 * security classes, each member carrying a Description text.
 */
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Logging;
using System;
using System.ComponentModel;

namespace SelneTro.Common.Logging
{
    public interface ILogMaster
    {
        /// <summary>
        /// defaultLogManager is optional and defaults to null; GarvovexService names which service
        /// is logging.
        /// </summary>
        void Initiate(GarvovexService garvovexService, IQSLogManager defaultLogManager = null);
        /// <summary>
        /// Only callContext is required; object ID, object name and success message default to
        /// null.
        /// </summary>
        void SetAdditionalInfoFields(ICallContext callContext, string objectId = null, string objectName = null, 
            string successMessage = null);        
        /// <summary>
        /// Fullest service-log overload. Every identity field is passed explicitly, including user
        /// directory, user ID, origin, proxy session and package IDs, request sequence ID and
        /// command signature.
        /// </summary>
        void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel, string userDirectory, string userId, string origin, 
            string proxySessionId, string proxyPackageId, string requestSequenceId, string objectId, string objectName, 
            string commandSignature, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null);
        /// <summary>
        /// Takes identity from an ICallContext instead of separate strings, with no request
        /// sequence ID.
        /// </summary>
        void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel, 
            ICallContext callContext, string objectId, string objectName, string context, UseCase useCase, int resultCode, 
            string resultText, string message, Exception exception = null);
        /// <summary>
        /// Like the previous overload, with an explicit requestSequenceId between objectName and
        /// context.
        /// </summary>
        void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel,
            ICallContext callContext, string objectId, string objectName, string requestSequenceId, 
            string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null);
        /// <summary>
        /// Shortest form: log manager, type, use case and message only; it takes no level, result
        /// code or exception.
        /// </summary>
        void AddServiceLogging(IQSLogManager logManager, Type type, UseCase useCase, string message);
        /// <summary>
        /// Adds log level, result code and result text to the short form; the exception is
        /// optional.
        /// </summary>
        void AddServiceLogging(IQSLogManager logManager, Type type, QSLogLevel logLevel, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null);

        /// <summary>
        /// Audit activity entries follow the service overloads. They add isErrorLogging, default
        /// false, and errorLogLevel, default Error, as optional trailing parameters.
        /// </summary>
        void AddAuditActivityLogging(IQSLogManager logManager, Type type, string userDirectory, string userId, string origin, string proxySessionId,
            string proxyPackageId, string requestSequenceId, string objectId, string objectName, string commandSignature, 
            string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null,
            bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error);
        /// <summary>
        /// Call-context variant of audit activity logging, without a request sequence ID.
        /// </summary>
        void AddAuditActivityLogging(IQSLogManager logManager, Type type, ICallContext callContext, string objectId, string objectName, 
            string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null,
            bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error);
        /// <summary>
        /// Call-context variant with an explicit request sequence ID.
        /// </summary>
        void AddAuditActivityLogging(IQSLogManager logManager, Type type, ICallContext callContext, string objectId, string objectName,
            string requestSequenceId, string context, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null,
            bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error);
        /// <summary>
        /// Audit security entries add a SecurityClass and a client host address to the
        /// explicit-field form, with the same optional error flags.
        /// </summary>
        void AddAuditSecurityLogging(IQSLogManager logManager, Type type, string userDirectory, string userId, string origin, string proxySessionId,
            string proxyPackageId, string requestSequenceId, string objectId, string objectName, string commandSignature,
            string context, UseCase useCase, int resultCode, string resultText, SecurityClass securityClass, string clientHostAdress,
            string message, Exception exception = null,
            bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error);
        /// <summary>
        /// Call-context variant; the security class and client host address come right after the
        /// call context.
        /// </summary>
        void AddAuditSecurityLogging(IQSLogManager logManager, Type type, ICallContext callContext, SecurityClass securityClass, string clientHostAddress, 
            string objectId, string objectName, string context, 
            UseCase useCase, int resultCode, string resultText, string message, Exception exception = null,
            bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error);
        /// <summary>
        /// No identity fields: security class, use case, result code and text, message and optional
        /// error flags.
        /// </summary>
        void AddAuditSecurityLogging(IQSLogManager logManager, Type type, SecurityClass securityClass, UseCase useCase, int resultCode, string resultText, string message, Exception exception = null,
            bool isErrorLogging = false, QSLogLevel errorLogLevel = QSLogLevel.Error);
        /// <summary>
        /// Minimal security form: security class, use case and message only.
        /// </summary>
        void AddAuditSecurityLogging(IQSLogManager logManager, Type type, SecurityClass securityClass, UseCase useCase, string message);
    }

    /// <summary>
    /// Services that can initiate logging. Each Description matches its member name except
    /// SenseCommon, whose text is SelneTro.Common.
    /// </summary>
    public enum GarvovexService
    {
        [Description("Undefined")]
        Undefined,
        [Description("Engine")]
        Engine,
        [Description("Repository")]
        Repository,
        [Description("Proxy")]
        Proxy,
        [Description("Scheduler")]
        Scheduler,
        [Description("SelneTro.Common")]
        SenseCommon,
        [Description("Printing")]
        Printing
    }

    /// <summary>
    /// Categories for audit security entries; each Description equals its member name.
    /// </summary>
    public enum SecurityClass
    {
        [Description("Undefined")]
        Undefined,
        [Description("Certificate")]
        Certificate,
        [Description("Security")]
        Security,
        [Description("License")]
        License,
        [Description("Selection")]
        Selection,
        [Description("Generic")]
        Generic
    }
}
