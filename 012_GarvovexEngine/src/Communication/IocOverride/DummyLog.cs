/*
 * Provides a logger that accepts every IQSLog call and discards it. Each Debug, Info, Warn, Error
 * and Fatal overload has an empty body, whether plain, formatted or delegate-based, so nothing is
 * written, formatted or evaluated. The only members with behaviour are the level flags, which
 * report Debug as disabled and Info, Warn, Error and Fatal as enabled. DummyLogManager holds a
 * single shared instance and hands it out for every logger request. The class keeps no fields, so
 * calls from any number of threads have no state to contend over.
 */
namespace Garvovex.Engine.Communication.IocOverride
{
    using System;

    using SelneTro.Logging;

    /// <summary>
    /// This is an implementation of the IQSLog interface.
    /// </summary>
    internal class DummyLog : IQSLog
    {
        /// <summary>
        /// The message object is neither stored nor turned into text, so its ToString is never
        /// called and a null message is accepted like any other.
        /// </summary>
        public void Debug(object message)
        {
        }

        public void Debug(ILogData logData, object message)
        {
        }

        /// <summary>
        /// The exception is neither inspected nor rethrown; passing one, or passing null, changes
        /// nothing about the call.
        /// </summary>
        public void Debug(object message, Exception exception)
        {
        }

        public void Debug(ILogData logData, object message, Exception exception)
        {
        }

        /// <summary>
        /// The format string never reaches string.Format, so a malformed format or a placeholder
        /// count that does not match the arguments raises no FormatException here; DebugFormat("{0}
        /// {1}", x) with one argument simply returns.
        /// </summary>
        public void DebugFormat(string format, params object[] args)
        {
        }

        public void DebugFormat(string format, object arg0)
        {
        }

        public void DebugFormat(string format, object arg0, object arg1)
        {
        }

        public void DebugFormat(string format, object arg0, object arg1, object arg2)
        {
        }

        /// <summary>
        /// The ILogData argument is dropped with everything else, so any contextual column values
        /// it carries never reach an output.
        /// </summary>
        public void DebugFormat(ILogData logData, string format, params object[] args)
        {
        }

        /// <summary>
        /// The format provider is ignored, so culture-specific number and date formatting never
        /// happens for these calls.
        /// </summary>
        public void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
        }

        public void DebugFormat(ILogData logData, string format, object arg0)
        {
        }

        public void DebugFormat(ILogData logData, string format, object arg0, object arg1)
        {
        }

        public void DebugFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
        }

        public void DebugFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
        }

        public void Info(object message)
        {
        }

        public void Info(ILogData logData, object message)
        {
        }

        public void Info(object message, Exception exception)
        {
        }

        public void Info(ILogData logData, object message, Exception exception)
        {
        }

        public void InfoFormat(string format, params object[] args)
        {
        }

        public void InfoFormat(string format, object arg0)
        {
        }

        public void InfoFormat(string format, object arg0, object arg1)
        {
        }

        public void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
        }

        public void InfoFormat(ILogData logData, string format, params object[] args)
        {
        }

        public void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
        }

        public void InfoFormat(ILogData logData, string format, object arg0)
        {
        }

        public void InfoFormat(ILogData logData, string format, object arg0, object arg1)
        {
        }

        public void InfoFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
        }

        public void InfoFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
        }

        /// <summary>
        /// Warn calls behave exactly like the Debug and Info ones: the message and any log data are
        /// dropped without being read.
        /// </summary>
        public void Warn(object message)
        {
        }

        public void Warn(ILogData logData, object message)
        {
        }

        public void Warn(object message, Exception exception)
        {
        }

        public void Warn(ILogData logData, object message, Exception exception)
        {
        }

        public void WarnFormat(string format, object arg0)
        {
        }

        public void WarnFormat(string format, object arg0, object arg1)
        {
        }

        public void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
        }

        public void WarnFormat(string format, params object[] args)
        {
        }

        public void WarnFormat(ILogData logData, string format, object arg0)
        {
        }

        public void WarnFormat(ILogData logData, string format, object arg0, object arg1)
        {
        }

        public void WarnFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
        }

        public void WarnFormat(ILogData logData, string format, params object[] args)
        {
        }

        public void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
        }

        public void WarnFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
        }

        /// <summary>
        /// Even error-level calls that carry an exception produce no output, so failures reported
        /// through this logger leave no trace anywhere.
        /// </summary>
        public void Error(object message)
        {
        }

        public void Error(ILogData logData, object message)
        {
        }

        public void Error(object message, Exception exception)
        {
        }

        public void Error(ILogData logData, object message, Exception exception)
        {
        }

        public void ErrorFormat(string format, params object[] args)
        {
        }

        public void ErrorFormat(string format, object arg0)
        {
        }

        public void ErrorFormat(string format, object arg0, object arg1)
        {
        }

        public void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
        }

        public void ErrorFormat(ILogData logData, string format, params object[] args)
        {
        }

        public void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
        }

        public void ErrorFormat(ILogData logData, string format, object arg0)
        {
        }

        public void ErrorFormat(ILogData logData, string format, object arg0, object arg1)
        {
        }

        public void ErrorFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
        }

        public void ErrorFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
        }

        /// <summary>
        /// Fatal calls return straight to the caller and trigger no shutdown or other side effect;
        /// the caller decides what happens next.
        /// </summary>
        public void Fatal(object message)
        {
        }

        public void Fatal(ILogData logData, object message)
        {
        }

        public void Fatal(object message, Exception exception)
        {
        }

        public void Fatal(ILogData logData, object message, Exception exception)
        {
        }

        public void FatalFormat(string format, object arg0)
        {
        }

        public void FatalFormat(string format, object arg0, object arg1)
        {
        }

        public void FatalFormat(string format, object arg0, object arg1, object arg2)
        {
        }

        public void FatalFormat(string format, params object[] args)
        {
        }

        public void FatalFormat(ILogData logData, string format, object arg0)
        {
        }

        public void FatalFormat(ILogData logData, string format, object arg0, object arg1)
        {
        }

        public void FatalFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
        }

        public void FatalFormat(ILogData logData, string format, params object[] args)
        {
        }

        public void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
        }

        public void FatalFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
        }

        /// <summary>
        /// Reports Debug as disabled, so callers that test this flag before building a debug
        /// message skip that work; the Debug overloads would discard the message anyway.
        /// </summary>
        public bool IsDebugEnabled
        {
            get
            {
                return false;
            }
        }

       
        /// <summary>
        /// Returns true even though Info calls write nothing, so callers that guard on this flag
        /// still build their messages before the call drops them; the Warn, Error and Fatal flags
        /// below behave the same way.
        /// </summary>
        public bool IsInfoEnabled
        {
            get
            {
                return true;
            }
        }


        public bool IsWarnEnabled
        {
            get { return true;}
        }

        public bool IsErrorEnabled
        {
            get { return true; }
        }

        public bool IsFatalEnabled
        {
            get { return true; }
            }

        /// <summary>
        /// The delegate is never invoked, so a lazily built message is never computed, and any
        /// exception its body would throw never surfaces to the caller.
        /// </summary>
        public void Debug(Func<object> message)
        {
        }

        public void Debug(ILogData logData, Func<object> message)
        {
        }

        public void Debug(Func<object> message, Exception exception)
        {
        }

        public void Debug(ILogData logData, Func<object> message, Exception exception)
        {
        }

        public void Info(Func<object> message)
        {
        }

        public void Info(ILogData logData, Func<object> message)
        {   
        }

        public void Info(Func<object> message, Exception exception)
        {
        }

        public void Info(ILogData logData, Func<object> message, Exception exception)
        {
        }

        public void Warn(Func<object> message)
        {
        }

        public void Warn(ILogData logData, Func<object> message)
        {
        }

        public void Warn(Func<object> message, Exception exception)
        {
        }

        public void Warn(ILogData logData, Func<object> message, Exception exception)
        {
        }

        /// <summary>
        /// As with the other delegate overloads, the Func is not called, so an expensive error
        /// message costs nothing here.
        /// </summary>
        public void Error(Func<object> message)
        {
        }

        public void Error(ILogData logData, Func<object> message)
        {
            
        }

        public void Error(Func<object> message, Exception exception)
        {
        }

        public void Error(ILogData logData, Func<object> message, Exception exception)
        {
        }

        public void Fatal(Func<object> message)
        {
        }

        public void Fatal(ILogData logData, Func<object> message)
        {
        }

        public void Fatal(Func<object> message, Exception exception)
        {
        }

        /// <summary>
        /// Like every other overload, it returns without touching the log data, the delegate or the
        /// exception.
        /// </summary>
        public void Fatal(ILogData logData, Func<object> message, Exception exception)
        {
            
        }
    }
}
