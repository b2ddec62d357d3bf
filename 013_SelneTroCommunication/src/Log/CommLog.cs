/*
 * Implements the ICommLog levels for one facility and declaring type by funnelling every call into
 * the single private LogMsg, tagged with a level. The Format variants first build the text with
 * string.Format under the invariant culture and then pass it on without an exception. The message
 * variants pass the message and optional exception through unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelneTro.Communication.Log
{
    public class CommLog : ICommLog
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private readonly CommLogFacility _facility;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private readonly Type _declaringType;

        public CommLog(CommLogFacility facility, Type declaringType)
        {
            _facility = facility;
            _declaringType = declaringType;
        }

        public void Debug(string message, Exception ex = null)
        {
            LogMsg(LogLevel.Debug, message, ex);
        }

        public void Info(string message, Exception ex = null)
        {
            LogMsg(LogLevel.Info, message, ex);
        }

        public void Warn(string message, Exception ex = null)
        {
            LogMsg(LogLevel.Warn, message, ex);
        }

        public void Error(string message, Exception ex = null)
        {
            LogMsg(LogLevel.Error, message, ex);
        }

        public void Fatal(string message, Exception ex = null)
        {
            LogMsg(LogLevel.Fatal, message, ex);
        }

        public void DebugFormat(string format, params object[] args)
        {
            LogFormat(LogLevel.Debug, format, args);
        }

        public void InfoFormat(string format, params object[] args)
        {
            LogFormat(LogLevel.Info, format, args);
        }

        public void WarnFormat(string format, params object[] args)
        {
            LogFormat(LogLevel.Warn, format, args);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            LogFormat(LogLevel.Error, format, args);
        }

        /// <summary>
        /// Reports debug as disabled for every instance, whatever facility it was created for.
        /// </summary>
        public bool IsDebugEnabled { get { return false; } }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "message")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "level")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "ex")]
        private void LogMsg(LogLevel level, string message, Exception ex = null)
        {
        }

        /// <summary>
        /// string.Format throws before LogMsg is reached when the format is bad, e.g. "{1}" with
        /// only one argument gives a FormatException, and a null format gives an
        /// ArgumentNullException.
        /// </summary>
        private void LogFormat(LogLevel level, string format, params object[] args)
        {
            LogMsg(level, string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>
        /// Declared from most to least severe, so Fatal has the underlying value 0 and Debug has 4.
        /// </summary>
        private enum LogLevel
        {
            Fatal,
            Error,
            Warn,
            Info,
            Debug
        }
    }
}
