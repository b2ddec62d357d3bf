using SelneTro.Logging;
using System;
using System.Collections.Generic;

namespace SelneTro.Common.Logging
{
    /// <summary>
    /// Provides methods for logging with different levels using tracing facilities. 
    /// The trace logger filters the logging depending on whether or not a certain tracing encapsulated by a tracing 
    /// facility is active. This is useful for traces with extensive amounts of logging. An example of a 
    /// tracing facility is: 
    /// 
    ///     public enum TfLoginValidation
    ///     {
    ///		  // A trace for tracing login validation work flow
    ///     }
    ///     
    /// </summary>
    /// <typeparam name="TFacility"></typeparam>
    public interface ITraceLogger<TFacility> where TFacility : struct
    {
        /// <summary>
        /// The facilities this logger knows about; each can be switched on at run time.
        /// </summary>
        IEnumerable<TFacility> Facilities { get; }
        bool IsActive(TFacility facility);
        void Activate(TFacility facility);
        void Deactivate(TFacility facility);

        /// <summary>
        /// Each call logs only when its facility is active, so inactive traces cost little.
        /// </summary>
        void Debug(IQSBasicLog log, TFacility facility, object message);
        void Debug(IQSBasicLog log, TFacility facility, object message, Exception exception);
        /// <summary>
        /// Format arguments are used only when the facility is active.
        /// </summary>
        void DebugFormat(IQSBasicLog log, TFacility facility, string format, params object[] args);

        void Info(IQSBasicLog log, TFacility facility, object message);
        void Info(IQSBasicLog log, TFacility facility, object message, Exception exception);
        void InfoFormat(IQSBasicLog log, TFacility facility, string format, params object[] args);

        void Warn(IQSBasicLog log, TFacility facility, object message);
        void Warn(IQSBasicLog log, TFacility facility, object message, Exception exception);
        void WarnFormat(IQSBasicLog log, TFacility facility, string format, params object[] args);

        void Error(IQSBasicLog log, TFacility facility, object message);
        void Error(IQSBasicLog log, TFacility facility, object message, Exception exception);
        void ErrorFormat(IQSBasicLog log, TFacility facility, string format, params object[] args);

        void Fatal(IQSBasicLog log, TFacility facility, object message);
        void Fatal(IQSBasicLog log, TFacility facility, object message, Exception exception);
        void FatalFormat(IQSBasicLog log, TFacility facility, string format, params object[] args);
    }
}
