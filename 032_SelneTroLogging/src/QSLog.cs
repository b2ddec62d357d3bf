/*
 * Wraps a log4net logger so that, when database output is on, each log call puts a JSON payload
 * into the manager's logical thread context for the length of the underlying log4net write. The
 * payload holds the message, any ILogData columns, a fresh correlation Guid when message ids are
 * on, and any exception. Every level method follows the same order: check the level, build the
 * message, call SetPayloadValue, call the base LogImpl method, then call ResetPayloadValue. The
 * message is formatted with the invariant culture unless a provider is given, or it comes from a
 * deferred delegate. Overloads taking ILogData go through WriteLogData, which also copies each
 * named column into the logical context and blanks those columns in a finally block.
 * SetPayloadValue and ResetPayloadValue save any added_cols and message_id values already present
 * under an instance-specific key, and put them back afterwards.
 */
using Newtonsoft.Json;

using log4net;
using log4net.Core;
using log4net.Repository;
using log4net.Util;
using System;
using System.Diagnostics;
using System.Globalization;

namespace SelneTro.Logging
{
    /// <summary>
    /// Overrides the LogImpl level methods and adds ILogData, deferred-message and format
    /// overloads. Each of them reaches the base implementation through either the
    /// SetPayloadValue/ResetPayloadValue pair or WriteLogData.
    /// </summary>
    public class QSLog : LogImpl, IQSLog, IQSBasicLog
    {
        /// <summary>
        /// Logical-context key for the serialized JSON payload of the entry being written. The same
        /// key with a Guid suffix holds any earlier value while a call is in progress.
        /// </summary>
        public static readonly string ADDED_COLS = "added_cols";
        /// <summary>
        /// Global-context keys for the process name and id. The constructor sets them only when DB
        /// output is on, so every later entry carries them.
        /// </summary>
        public static readonly string PROCESS_NAME = "process_name";
        public static readonly string PROCESS_ID = "process_id";
        /// <summary>
        /// Logical-context key for the per-entry correlation Guid. It is written only when message
        /// ids are enabled, and its earlier value is saved and restored around each call.
        /// </summary>
        public static readonly string MESSAGE_ID = "message_id";

        /// <summary>
        /// Supplies the global and logical thread contexts that the payload, process and column
        /// properties are written to.
        /// </summary>
        private readonly IQSLogManagerBase _logManager;
        /// <summary>
        /// Gates all payload work. When it is false, SetPayloadValue and ResetPayloadValue do
        /// nothing, and only the ILogData column properties are still written.
        /// </summary>
        private readonly bool _isDbEnabled;
        /// <summary>
        /// When true, each payload gets a new correlation Guid that is also published under
        /// message_id. It has an effect only when _isDbEnabled is also true, because both payload
        /// methods check that flag first.
        /// </summary>
        private readonly bool _isMsgIdEnabled;
        /// <summary>
        /// Created only when _isDbEnabled is true and read only behind the same flag, so it stays
        /// null on loggers without DB output.
        /// </summary>
        private JsonSerializerSettings _jsonSettings;
        /// <summary>
        /// Instance-wide suffix for the keys that hold saved added_cols and message_id values. It
        /// is generated the first time a value needs saving and then reused, so each instance has
        /// its own keys but only one slot per key.
        /// </summary>
        private Guid? propertyKeyPostfix;

        /// <summary>
        /// Both flags default to false, which leaves the payload path inactive and the logger
        /// writing plain log4net events.
        /// </summary>
        public QSLog(ILogger logger, IQSLogManagerBase logManager, bool dbEnabled = false, bool msgEnabled = false) : base(logger)
        {
            _logManager = logManager;
            _isDbEnabled = dbEnabled;
            _isMsgIdEnabled = msgEnabled;

            // Process details and JSON settings are needed only by the payload path, so nothing is
            // prepared when DB output is off.
            if (_isDbEnabled)
            {
                // Each instance built with dbEnabled writes the same two global properties again
                // with the current process's values.
                Process currentProcess = Process.GetCurrentProcess();
                // Lower-casing with the invariant culture keeps the stored name independent of the
                // machine's culture settings.
                _logManager.GlobalContext.Properties[QSLog.PROCESS_NAME] = currentProcess.ProcessName.ToLower(CultureInfo.InvariantCulture);
                // Stored as an invariant-culture string, so a process id of 4120 becomes "4120".
                _logManager.GlobalContext.Properties[QSLog.PROCESS_ID] = currentProcess.Id.ToString(CultureInfo.InvariantCulture);

                // SetPayloadValue hands these settings to JsonConvert for every payload.
                _jsonSettings = new JsonSerializerSettings();
                // Adds PayloadJsonSerializer to the converters consulted while the QSLogPayload
                // object graph is serialized.
                _jsonSettings.Converters.Add(new PayloadJsonSerializer());
                // Produces single-line JSON, and the next two settings keep null and
                // default-valued members instead of dropping them.
                _jsonSettings.Formatting = Formatting.None;
                _jsonSettings.NullValueHandling = NullValueHandling.Include;
                _jsonSettings.DefaultValueHandling = DefaultValueHandling.Include;
            }
        }

        #region Debug
        /// <summary>
        /// Does no work at all, including payload serialization, when Debug is off. Otherwise the
        /// payload is published only around the base call.
        /// </summary>
        public override void Debug(object message)
        {
            if (this.IsDebugEnabled)
            {
                SetPayloadValue(message);
                // base.Debug is LogImpl's implementation, so appenders see the payload set on the
                // line before during this write.
                base.Debug(message);
                // Reached only if base.Debug returns normally. WriteLogData is the path that
                // resets inside a finally block.
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// The exception goes into the JSON payload as well as into the standard log4net event.
        /// </summary>
        public override void Debug(object message, Exception exception)
        {
            if (this.IsDebugEnabled)
            {
                SetPayloadValue(message, null, exception);
                base.Debug(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// ILogData overloads hand a lambda to WriteLogData so the column properties are set before
        /// the base write and blanked after it.
        /// </summary>
        public void Debug(ILogData logData, object message)
        {
            if (this.IsDebugEnabled)
            {
                // The lambda calls base.Debug, not this class's override, so the payload is not
                // set and saved a second time inside the same call.
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }

        /// <summary>
        /// Same as the previous overload, with the exception forwarded both to the payload and to
        /// the base write.
        /// </summary>
        public void Debug(ILogData logData, object message, Exception exception)
        {
            if (this.IsDebugEnabled)
            {
                WriteLogData(message, () => base.Debug(message, exception), logData, exception);
            }
        }

        /// <summary>
        /// Formats only after the level check and before building the payload, so the JSON carries
        /// the final text rather than the format string and its arguments.
        /// </summary>
        public override void DebugFormat(string format, params object[] args)
        {
            if (this.IsDebugEnabled)
            {
                // The invariant culture is fixed here, so "{0:N2}" with 1234.5 yields "1,234.50"
                // whatever the current culture is.
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                SetPayloadValue(message);
                base.Debug(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Fixed-arity variant that wraps its argument in an array and otherwise follows the params
        /// overload.
        /// </summary>
        public override void DebugFormat(string format, object arg0)
        {
            if (this.IsDebugEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                SetPayloadValue(message);
                base.Debug(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Two-argument variant of the same path.
        /// </summary>
        public override void DebugFormat(string format, object arg0, object arg1)
        {
            if (this.IsDebugEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                SetPayloadValue(message);
                base.Debug(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Three-argument variant of the same path.
        /// </summary>
        public override void DebugFormat(string format, object arg0, object arg1, object arg2)
        {
            if (this.IsDebugEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                SetPayloadValue(message);
                base.Debug(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Uses the caller's provider instead of the invariant culture used by the other
        /// non-ILogData format overloads.
        /// </summary>
        public override void DebugFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsDebugEnabled)
            {
                string message = new SystemStringFormat(provider, format, args).ToString();
                SetPayloadValue(message);
                base.Debug(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats first, then passes the finished string to WriteLogData, which builds the payload
        /// and column properties around the base write.
        /// </summary>
        public void DebugFormat(ILogData logData, string format, object arg0)
        {
            if (this.IsDebugEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }

        /// <summary>
        /// Two-argument ILogData variant with invariant-culture formatting.
        /// </summary>
        public void DebugFormat(ILogData logData, string format, object arg0, object arg1)
        {
            if (this.IsDebugEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }

        /// <summary>
        /// Three-argument ILogData variant with invariant-culture formatting.
        /// </summary>
        public void DebugFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
            if (this.IsDebugEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }

        /// <summary>
        /// The args array is passed to SystemStringFormat exactly as the caller supplied it.
        /// </summary>
        public void DebugFormat(ILogData logData, string format, params object[] args)
        {
            if (this.IsDebugEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }

        /// <summary>
        /// The only ILogData format overload at this level that honours a caller-supplied provider.
        /// </summary>
        public void DebugFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsDebugEnabled)
            {
                var message = new SystemStringFormat(provider, format, args).ToString();
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }
        #endregion

        #region Info
        /// <summary>
        /// Mirrors Debug(object) at Info level: level check, payload, base write, reset.
        /// </summary>
        public override void Info(object message)
        {
            if (this.IsInfoEnabled)
            {
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }
        /// <summary>
        /// Info entry with the exception recorded in both the payload and the log4net event.
        /// </summary>
        public override void Info(object message, Exception exception)
        {
            if (this.IsInfoEnabled)
            {
                SetPayloadValue(message, null, exception);
                base.Info(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Routes through WriteLogData so the ILogData columns are present only while base.Info
        /// runs.
        /// </summary>
        public void Info(ILogData logData, object message)
        {
            if (this.IsInfoEnabled)
            {
                WriteLogData(message, () => base.Info(message), logData);
            }
        }

        /// <summary>
        /// ILogData plus exception. The exception reaches both the payload and the base write.
        /// </summary>
        public void Info(ILogData logData, object message, Exception exception)
        {
            if (this.IsInfoEnabled)
            {
                WriteLogData(message, () => base.Info(message, exception), logData, exception);
            }
        }

        /// <summary>
        /// Builds the text with the invariant culture before publishing it as the payload message.
        /// </summary>
        public override void InfoFormat(string format, params object[] args)
        {
            if (this.IsInfoEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// One-argument variant that shares the params overload's path.
        /// </summary>
        public override void InfoFormat(string format, object arg0)
        {
            if (this.IsInfoEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Two-argument variant that shares the same path.
        /// </summary>
        public override void InfoFormat(string format, object arg0, object arg1)
        {
            if (this.IsInfoEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Three-argument variant that shares the same path.
        /// </summary>
        public override void InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            if (this.IsInfoEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats with the caller's provider. Everything after formatting matches the other Info
        /// overloads.
        /// </summary>
        public override void InfoFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsInfoEnabled)
            { 
                string message = new SystemStringFormat(provider, format, args).ToString();
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats with the invariant culture, then delegates to WriteLogData so the columns and
        /// payload surround base.Info.
        /// </summary>
        public void InfoFormat(ILogData logData, string format, object arg0)
        {
            if (this.IsInfoEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                WriteLogData(message, () => base.Info(message), logData);
            }
        }

        /// <summary>
        /// Two-argument ILogData variant.
        /// </summary>
        public void InfoFormat(ILogData logData, string format, object arg0, object arg1)
        {
            if (this.IsInfoEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                WriteLogData(message, () => base.Info(message), logData);
            }
        }

        /// <summary>
        /// Three-argument ILogData variant.
        /// </summary>
        public void InfoFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
            if (this.IsInfoEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                WriteLogData(message, () => base.Info(message), logData);
            }
        }

        /// <summary>
        /// params ILogData variant with invariant-culture formatting.
        /// </summary>
        public void InfoFormat(ILogData logData, string format, params object[] args)
        {
            if (this.IsInfoEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                WriteLogData(message, () => base.Info(message), logData);
            }
        }

        /// <summary>
        /// ILogData variant that formats with the caller's provider.
        /// </summary>
        public void InfoFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsInfoEnabled)
            {
                var message = new SystemStringFormat(provider, format, args).ToString();
                WriteLogData(message, () => base.Info(message), logData);
            }
        }
        #endregion

        #region Warn
        /// <summary>
        /// Warn-level counterpart of the plain message overloads, with the same set, write and
        /// reset order.
        /// </summary>
        public override void Warn(object message)
        {
            if (this.IsWarnEnabled)
            {
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }
        /// <summary>
        /// Warn entry that also carries the exception in the payload.
        /// </summary>
        public override void Warn(object message, Exception exception)
        {
            if (this.IsWarnEnabled)
            {
                SetPayloadValue(message, null, exception);
                base.Warn(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Columns from logData are written into the logical context only for the length of
        /// base.Warn.
        /// </summary>
        public void Warn(ILogData logData, object message)
        {
            if (this.IsWarnEnabled)
            {
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }

        /// <summary>
        /// ILogData and exception are both forwarded, the exception to the payload and to the base
        /// write.
        /// </summary>
        public void Warn(ILogData logData, object message, Exception exception)
        {
            if (this.IsWarnEnabled)
            {
                WriteLogData(message, () => base.Warn(message, exception), logData, exception);
            }
        }
        /// <summary>
        /// Formats with the invariant culture only when Warn is enabled, so disabled calls skip
        /// formatting entirely.
        /// </summary>
        public override void WarnFormat(string format, params object[] args)
        {
            if (this.IsWarnEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// One-argument variant of the Warn format path.
        /// </summary>
        public override void WarnFormat(string format, object arg0)
        {
            if (this.IsWarnEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Two-argument variant of the Warn format path.
        /// </summary>
        public override void WarnFormat(string format, object arg0, object arg1)
        {
            if (this.IsWarnEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Three-argument variant of the Warn format path.
        /// </summary>
        public override void WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            if (this.IsWarnEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats with the caller's provider instead of the invariant culture.
        /// </summary>
        public override void WarnFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsWarnEnabled)
            {
                string message = new SystemStringFormat(provider, format, args).ToString();
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats with the invariant culture, then WriteLogData wraps base.Warn with the columns
        /// and payload.
        /// </summary>
        public void WarnFormat(ILogData logData, string format, object arg0)
        {
            if (this.IsWarnEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }

        /// <summary>
        /// Two-argument ILogData variant at Warn level.
        /// </summary>
        public void WarnFormat(ILogData logData, string format, object arg0, object arg1)
        {
            if (this.IsWarnEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }

        /// <summary>
        /// Three-argument ILogData variant at Warn level.
        /// </summary>
        public void WarnFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
            if (this.IsWarnEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }

        /// <summary>
        /// params ILogData variant at Warn level.
        /// </summary>
        public void WarnFormat(ILogData logData, string format, params object[] args)
        {
            if (this.IsWarnEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }

        /// <summary>
        /// Provider-aware ILogData variant at Warn level.
        /// </summary>
        public void WarnFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsWarnEnabled)
            {
                var message = new SystemStringFormat(provider, format, args).ToString();
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }
        #endregion

        #region Error
        /// <summary>
        /// Error-level plain message: payload set, base.Error, payload reset.
        /// </summary>
        public override void Error(object message)
        {
            if (this.IsErrorEnabled)
            {
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }
        /// <summary>
        /// The exception is recorded in the payload and passed to log4net.
        /// </summary>
        public override void Error(object message, Exception exception)
        {
            if (this.IsErrorEnabled)
            {
                SetPayloadValue(message, null, exception);
                base.Error(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// ILogData columns are visible to appenders only during base.Error.
        /// </summary>
        public void Error(ILogData logData, object message)
        {
            if (this.IsErrorEnabled)
            {
                WriteLogData(message, () => base.Error(message), logData);
            }
        }

        /// <summary>
        /// Forwards both the column data and the exception through WriteLogData.
        /// </summary>
        public void Error(ILogData logData, object message, Exception exception)
        {
            if (this.IsErrorEnabled)
            {
                WriteLogData(message, () => base.Error(message, exception), logData, exception);
            }
        }

        /// <summary>
        /// Invariant-culture formatting happens after the level check, so a disabled Error level
        /// costs only the check.
        /// </summary>
        public override void ErrorFormat(string format, params object[] args)
        {
            if (this.IsErrorEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// One-argument variant of the Error format path.
        /// </summary>
        public override void ErrorFormat(string format, object arg0)
        {
            if (this.IsErrorEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Two-argument variant of the Error format path.
        /// </summary>
        public override void ErrorFormat(string format, object arg0, object arg1)
        {
            if (this.IsErrorEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Three-argument variant of the Error format path.
        /// </summary>
        public override void ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            if (this.IsErrorEnabled)
            {
                string message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats with the caller's provider. Payload handling is identical to the invariant
        /// overloads.
        /// </summary>
        public override void ErrorFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsErrorEnabled)
            {
                string message = new SystemStringFormat(provider, format, args).ToString();
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats, then lets WriteLogData set the columns and payload around base.Error.
        /// </summary>
        public void ErrorFormat(ILogData logData, string format, object arg0)
        {
            if (this.IsErrorEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                WriteLogData(message, () => base.Error(message), logData);
            }
        }

        /// <summary>
        /// Two-argument ILogData variant at Error level.
        /// </summary>
        public void ErrorFormat(ILogData logData, string format, object arg0, object arg1)
        {
            if (this.IsErrorEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                WriteLogData(message, () => base.Error(message), logData);
            }
        }

        /// <summary>
        /// Three-argument ILogData variant at Error level.
        /// </summary>
        public void ErrorFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
            if (this.IsErrorEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                WriteLogData(message, () => base.Error(message), logData);
            }
        }

        /// <summary>
        /// params ILogData variant at Error level.
        /// </summary>
        public void ErrorFormat(ILogData logData, string format, params object[] args)
        {
            if (this.IsErrorEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                WriteLogData(message, () => base.Error(message), logData);
            }
        }

        /// <summary>
        /// Provider-aware ILogData variant at Error level.
        /// </summary>
        public void ErrorFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsErrorEnabled)
            {
                var message = new SystemStringFormat(provider, format, args).ToString();
                WriteLogData(message, () => base.Error(message), logData);
            }
        }
        #endregion

        #region Fatal
        /// <summary>
        /// Fatal-level plain message with the same set, write and reset order as every other level.
        /// </summary>
        public override void Fatal(object message)
        {
            if (this.IsFatalEnabled)
            {
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }
        /// <summary>
        /// Fatal entry whose exception appears in both the payload and the event.
        /// </summary>
        public override void Fatal(object message, Exception exception)
        {
            if (this.IsFatalEnabled)
            {
                SetPayloadValue(message, null, exception);
                base.Fatal(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Column data from logData exists in the logical context only during base.Fatal.
        /// </summary>
        public void Fatal(ILogData logData, object message)
        {
            if (this.IsFatalEnabled)
            {
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }

        /// <summary>
        /// ILogData plus exception at Fatal level.
        /// </summary>
        public void Fatal(ILogData logData, object message, Exception exception)
        {
            if (this.IsFatalEnabled)
            {
                WriteLogData(message, () => base.Fatal(message, exception), logData, exception);
            }
        }

        /// <summary>
        /// Formats with the invariant culture before the payload is built. String and string are
        /// the same type.
        /// </summary>
        public override void FatalFormat(string format, params object[] args)
        {
            if (this.IsFatalEnabled)
            {
                String message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// One-argument variant of the Fatal format path.
        /// </summary>
        public override void FatalFormat(string format, object arg0)
        {
            if (this.IsFatalEnabled)
            {
                String message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Two-argument variant of the Fatal format path.
        /// </summary>
        public override void FatalFormat(string format, object arg0, object arg1)
        {
            if (this.IsFatalEnabled)
            {
                String message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Three-argument variant of the Fatal format path.
        /// </summary>
        public override void FatalFormat(string format, object arg0, object arg1, object arg2)
        {
            if (this.IsFatalEnabled)
            {
                String message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Uses the caller's provider for the Fatal text.
        /// </summary>
        public override void FatalFormat(IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsFatalEnabled)
            {
                string message = new SystemStringFormat(provider, format, args).ToString();
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Formats, then delegates to WriteLogData for the columns, payload and base.Fatal.
        /// </summary>
        public void FatalFormat(ILogData logData, string format, object arg0)
        {
            if (this.IsFatalEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0 }).ToString();
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }

        /// <summary>
        /// Two-argument ILogData variant at Fatal level.
        /// </summary>
        public void FatalFormat(ILogData logData, string format, object arg0, object arg1)
        {
            if (this.IsFatalEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1 }).ToString();
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }

        /// <summary>
        /// Three-argument ILogData variant at Fatal level.
        /// </summary>
        public void FatalFormat(ILogData logData, string format, object arg0, object arg1, object arg2)
        {
            if (this.IsFatalEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, new object[] { arg0, arg1, arg2 }).ToString();
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }

        /// <summary>
        /// params ILogData variant at Fatal level.
        /// </summary>
        public void FatalFormat(ILogData logData, string format, params object[] args)
        {
            if (this.IsFatalEnabled)
            {
                var message = new SystemStringFormat(CultureInfo.InvariantCulture, format, args).ToString();
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }
        /// <summary>
        /// Provider-aware ILogData variant at Fatal level.
        /// </summary>
        public void FatalFormat(ILogData logData, IFormatProvider provider, string format, params object[] args)
        {
            if (this.IsFatalEnabled)
            {
                var message = new SystemStringFormat(provider, format, args).ToString();
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }
        #endregion

        #region Debug

        /// <summary>
        /// messageFunc runs only when Debug is enabled, and exactly once. A null delegate therefore
        /// throws only when the level is on.
        /// </summary>
        public void Debug(Func<object> messageFunc)
        {
            if (this.IsDebugEnabled)
            {
                // Invoked before SetPayloadValue, so any logging the delegate does finishes its
                // own set and reset before this call's payload is published.
                var message = messageFunc.Invoke();
                SetPayloadValue(message);
                base.Debug(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// The delegate's result becomes the message for both the payload and the base write inside
        /// WriteLogData.
        /// </summary>
        public void Debug(ILogData logData, Func<object> messageFunc)
        {
            if (this.IsDebugEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Debug(message), logData);
            }
        }

        /// <summary>
        /// Deferred message with an exception. The delegate still runs only after the level check.
        /// </summary>
        public void Debug(Func<object> messageFunc, Exception exception)
        {
            if (this.IsDebugEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message, null, exception);
                base.Debug(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Combines deferred message, column data and exception in a single WriteLogData call.
        /// </summary>
        public void Debug(ILogData logData, Func<object> messageFunc, Exception exception)
        {
            if (this.IsDebugEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Debug(message, exception), logData, exception);
            }
        }

        #endregion

        #region Info
        /// <summary>
        /// Info-level deferred message, evaluated once and only if Info is enabled.
        /// </summary>
        public void Info(Func<object> messageFunc)
        {
            if (this.IsInfoEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message);
                base.Info(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message with columns. The delegate runs before WriteLogData sets anything in
        /// the logical context.
        /// </summary>
        public void Info(ILogData logData, Func<object> messageFunc)
        {
            if (this.IsInfoEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Info(message), logData);
            }
        }

        /// <summary>
        /// Deferred message plus exception at Info level.
        /// </summary>
        public void Info(Func<object> messageFunc, Exception exception)
        {
            if (this.IsInfoEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message, null, exception);
                base.Info(@message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message, columns and exception at Info level.
        /// </summary>
        public void Info(ILogData logData, Func<object> messageFunc, Exception exception)
        {
            if (this.IsInfoEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Info(message, exception), logData, exception);
            }
        }
        #endregion

        #region Warn
        /// <summary>
        /// Warn-level deferred message, evaluated only when Warn is enabled.
        /// </summary>
        public void Warn(Func<object> messageFunc)
        {
            if (this.IsWarnEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message);
                base.Warn(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message with columns at Warn level.
        /// </summary>
        public void Warn(ILogData logData, Func<object> messageFunc)
        {
            if (this.IsWarnEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Warn(message), logData);
            }
        }

        /// <summary>
        /// Deferred message plus exception at Warn level.
        /// </summary>
        public void Warn(Func<object> messageFunc, Exception exception)
        {
            if (this.IsWarnEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message, null, exception);
                base.Warn(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message, columns and exception at Warn level.
        /// </summary>
        public void Warn(ILogData logData, Func<object> messageFunc, Exception exception)
        {
            if (this.IsWarnEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Warn(message, exception), logData, exception);
            }
        }
        #endregion

        #region Error
        /// <summary>
        /// Error-level deferred message, evaluated only when Error is enabled.
        /// </summary>
        public void Error(Func<object> messageFunc)
        {
            if (this.IsErrorEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message);
                base.Error(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message with columns at Error level.
        /// </summary>
        public void Error(ILogData logData, Func<object> messageFunc)
        {
            if (this.IsErrorEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Error(message), logData);
            }
        }

        /// <summary>
        /// Deferred message plus exception at Error level.
        /// </summary>
        public void Error(Func<object> messageFunc, Exception exception)
        {
            if (this.IsErrorEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message, null, exception);
                base.Error(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message, columns and exception at Error level.
        /// </summary>
        public void Error(ILogData logData, Func<object> messageFunc, Exception exception)
        {
            if (this.IsErrorEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Error(message, exception), logData, exception);
            }
        }
        #endregion

        #region Fatal
        /// <summary>
        /// Fatal-level deferred message, evaluated only when Fatal is enabled.
        /// </summary>
        public void Fatal(Func<object> messageFunc)
        {
            if (this.IsFatalEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message);
                base.Fatal(message);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message with columns at Fatal level.
        /// </summary>
        public void Fatal(ILogData logData, Func<object> messageFunc)
        {
            if (this.IsFatalEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Fatal(message), logData);
            }
        }

        /// <summary>
        /// Deferred message plus exception at Fatal level.
        /// </summary>
        public void Fatal(Func<object> messageFunc, Exception exception)
        {
            if (this.IsFatalEnabled)
            {
                var message = messageFunc.Invoke();
                SetPayloadValue(message, null, exception);
                base.Fatal(message, exception);
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Deferred message, columns and exception at Fatal level.
        /// </summary>
        public void Fatal(ILogData logData, Func<object> messageFunc, Exception exception)
        {
            if (this.IsFatalEnabled)
            {
                var message = messageFunc.Invoke();
                WriteLogData(message, () => base.Fatal(message, exception), logData, exception);
            }
        }
        #endregion

        /// <summary>
        /// Shared body of every ILogData overload. It publishes the payload, copies each column
        /// into the logical context, runs the given base write, then blanks the columns and resets
        /// the payload in finally, even if the write throws. A null logData sets only the payload.
        /// </summary>
        private void WriteLogData(object message, Action logAction, ILogData logData = null, Exception exception = null)
        {
            try
            {
                // The payload goes first, so its JSON already includes logData before the separate
                // column properties are written.
                SetPayloadValue(message, logData, exception);

                if (logData != null)
                {
                    // Each header h becomes a logical-context property named h holding logData[h],
                    // so appenders can read it by name.
                    logData.ColumnHeaders.ForEach((h) => { 
                        SetColumnValue(h, logData[h]);

                    });

                    logAction.Invoke();
                }
                else
                {
                    // Without logData there are no columns to set, but the write still runs with
                    // the payload in place.
                    logAction.Invoke();
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged. The finally block has already run when the exception reaches
                // the caller.
                throw;
            }
            finally
            {
                // Columns are set to String.Empty rather than removed, so a later entry without
                // that column still finds the key, with an empty value. The ?. skips this step
                // when logData is null.
                logData?.ColumnHeaders.ForEach((x) => ResetColumnValue(x));
                // Runs after the columns are blanked and even when logAction threw.
                ResetPayloadValue();
            }
        }

        /// <summary>
        /// Does nothing when the manager has no logical thread context. Unlike SetPayloadValue it
        /// does not check _isDbEnabled, so columns are written whatever the flags say.
        /// </summary>
        private void SetColumnValue(String header, String value)
        {
            if(_logManager.LogicalThreadContext != null)
                _logManager.LogicalThreadContext.Properties[header] = value;
        }

        /// <summary>
        /// Counterpart of SetColumnValue, called for every header from WriteLogData's finally
        /// block.
        /// </summary>
        private void ResetColumnValue(String header)
        { 
            if(_logManager.LogicalThreadContext != null)
                _logManager.LogicalThreadContext.Properties[header] = String.Empty;
        }

        /// <summary>
        /// Saves any existing added_cols and message_id values under suffixed keys, optionally
        /// installs a new correlation Guid, then stores the JSON payload in added_cols. For
        /// example, if added_cols holds A, A moves to added_cols plus the Guid suffix, the new JSON
        /// replaces it during the write, and ResetPayloadValue puts A back.
        /// </summary>
        private void SetPayloadValue(object message, ILogData logData = null, Exception exception = null)
        {
            // All four conditions must hold or the call does nothing. ResetPayloadValue uses the
            // identical guard, so the two always act together.
            if (_isDbEnabled && _logManager != null && _logManager.LogicalThreadContext != null && _logManager.LogicalThreadContext.Properties != null)
            {
                // A non-null value here was put in place before this call began, for example by an
                // earlier set on this context that has not yet been reset.
                object queueValue = _logManager.LogicalThreadContext.Properties[ADDED_COLS];
                if (queueValue != null)
                {
                    // The suffix is created once per instance and shared by both saved keys.
                    if (!propertyKeyPostfix.HasValue)
                        propertyKeyPostfix = Guid.NewGuid();
                    // There is one saved slot per key per instance, so a later save with the same
                    // suffix overwrites this one.
                    _logManager.LogicalThreadContext.Properties[ADDED_COLS + propertyKeyPostfix.ToString()] = queueValue;
                }

                // Stays null when message ids are off, and the payload is then built with a null
                // correlation id.
                Guid? correlationId = null;
                if (_isMsgIdEnabled)
                {
                    object msgValue = _logManager.LogicalThreadContext.Properties[MESSAGE_ID];
                    if (msgValue != null)
                    {
                        if (!propertyKeyPostfix.HasValue)
                            propertyKeyPostfix = Guid.NewGuid();

                        _logManager.LogicalThreadContext.Properties[MESSAGE_ID + propertyKeyPostfix.ToString()] = msgValue;
                    }
                    // The same new Guid goes into message_id and into the payload, which ties the
                    // context property to this particular entry.
                    correlationId = Guid.NewGuid();
                    _logManager.LogicalThreadContext.Properties[MESSAGE_ID] = correlationId;
                }

                // _jsonSettings is non-null here because this branch requires _isDbEnabled, and
                // any previous added_cols value has already been saved.
                _logManager.LogicalThreadContext.Properties[ADDED_COLS] = JsonConvert.SerializeObject(new QSLogPayload(logData, message, correlationId, exception), _jsonSettings);
            }
        }
        /// <summary>
        /// Undoes SetPayloadValue. It puts saved values back into message_id and added_cols and
        /// clears the saved keys, or sets the main keys to null when nothing was saved.
        /// </summary>
        private void ResetPayloadValue()
        {
            if (_isDbEnabled && _logManager != null && _logManager.LogicalThreadContext != null && _logManager.LogicalThreadContext.Properties != null)
            {
                if (_isMsgIdEnabled)
                {
                    // Without a suffix nothing can have been saved, so the lookup below is skipped
                    // and queueValue stays null.
                    object queueValue = null;
                    if (propertyKeyPostfix.HasValue)
                        queueValue = _logManager.LogicalThreadContext.Properties[MESSAGE_ID + propertyKeyPostfix.ToString()];

                    if (queueValue != null)
                    {
                        // Restores the earlier message id, and nulls the saved key so a later
                        // reset does not restore the same value again.
                        _logManager.LogicalThreadContext.Properties[MESSAGE_ID] = queueValue;
                        _logManager.LogicalThreadContext.Properties[MESSAGE_ID + propertyKeyPostfix.ToString()] = null;
                    }
                    else
                        _logManager.LogicalThreadContext.Properties[MESSAGE_ID] = null;
                }

                // Same restore-or-clear step, applied to added_cols.
                var value = propertyKeyPostfix.HasValue ? _logManager.LogicalThreadContext.Properties[ADDED_COLS + propertyKeyPostfix.ToString()] : null;
                if (value != null)
                {
                    _logManager.LogicalThreadContext.Properties[ADDED_COLS] = value;
                    // Clearing the saved key means a later reset that had nothing to save sets
                    // added_cols to null instead of bringing this value back.
                    _logManager.LogicalThreadContext.Properties[ADDED_COLS + propertyKeyPostfix.ToString()] = null;
                }
                else
                {
                    // Nothing was saved, so no payload was present before the call and the key
                    // returns to null.
                    _logManager.LogicalThreadContext.Properties[ADDED_COLS] = null;
                }
            }
        }
    }
}
