/*
 * A log4net buffering appender that bulk-inserts events into public.log_entries through a Devart
 * PgSqlLoader over one long-lived connection. ActivateOptions opens the connection and loader
 * through Connect and installs QSPeriodicFlush as the Evaluator, which the base class consults to
 * decide when to send the buffer. SendBuffer writes one loader row per event and resets that timer
 * on success; if the connection or loader isn't ready, the batch is dropped and an error is
 * logged. Connection events drive recovery: a lost connection is re-executed up to
 * LOST_CONNECTION_RETRY_COUNT times, and a switch to Closed calls Connect again. Failures in
 * connecting, sending and disposing are written to ErrorLogging instead of being thrown.
 */
using System;
using System.Data;
using System.Text;
using Devart.Data.PostgreSql;
using Devart.Common;
using log4net.Appender;
using log4net.Core;
using SelneTro.Logging.log4net.Util;

namespace SelneTro.Logging.log4net.Appender
{
    internal class QSDevartAppender : BufferingAppenderSkeleton, IDisposable
    {
        private class QSPeriodicFlush : ITriggeringEventEvaluator
        {
            /// <summary>
            /// The moment from which the timeout is measured, set at construction and by Reset.
            /// </summary>
            private DateTime _referenceTimestamp;

            private int _timeoutSeconds;

            public QSPeriodicFlush(int timeout)
            {
                _referenceTimestamp = DateTime.Now;
                _timeoutSeconds = timeout;
            }

            /// <summary>
            /// Triggers only when strictly more than the timeout has passed: with 10, an event 10.5
            /// s after the last reset triggers and one at exactly 10 s doesn't; with 0, nearly any
            /// event triggers.
            /// </summary>
            public bool IsTriggeringEvent(LoggingEvent loggingEvent) =>
                _timeoutSeconds < DateTime.Now.Subtract(_referenceTimestamp).TotalSeconds;

            /// <summary>
            /// Only the success path of SendBuffer calls this, so after a dropped or failed batch
            /// each later event keeps triggering until a send succeeds.
            /// </summary>
            public void Reset() => _referenceTimestamp = DateTime.Now;
        }

        private string _dbConnectionString;

        private int _bufferFlushTimeout;

        private PgSqlConnection _dbConnection;

        private PgSqlLoader _dbLoader;

        private const string TARGET_TABLE = @"public.log_entries";

        private const string TIMESTAMP_FIELD = @"entry_timestamp";

        private const string LEVEL_FIELD = @"entry_level";

        private const string ERROR_CODE_FIELD = @"error_code";

        private const string THREAD_FIELD = @"thread";

        private const string LOGGER_FIELD = @"logger";

        private const string PROCESS_HOST_FIELD = @"process_host";

        private const string PROCESS_NAME_FIELD = @"process_name";

        private const string PROCESS_ID_FIELD = @"process_id";

        private const string PAYLOAD_FIELD = @"payload";

        private const int LOST_CONNECTION_RETRY_COUNT = 3;

        public QSDevartAppender() { }

        /// <summary>
        /// Gets or sets the database connection.
        /// The connection string is used to open the database connection when needed.
        /// </summary>
        /// <value>
        /// The database connection.
        /// </value>
        public string ConnectionString
        {
            get { return _dbConnectionString; }
            set { _dbConnectionString = value; }
        }

        /// <summary>
        /// Gets or sets the connection buffering timeout value.
        /// </summary>
        /// <value>
        /// The database connection buffering timeout value.
        /// </value>
        public int BufferFlushTimeout
        {
            get { return _bufferFlushTimeout; }
            set { _bufferFlushTimeout = value; }
        }

        public void OnConnectionLost(object sender, ConnectionLostEventArgs eventData)
        {
            // Attempts 1 to 3 are re-executed after reconnecting; at AttemptNumber 4, which is
            // greater than 3, Raise is chosen and the error is no longer retried.
            eventData.RetryMode = (eventData.AttemptNumber > LOST_CONNECTION_RETRY_COUNT)
                ? RetryMode.Raise
                : RetryMode.Reexecute;

            if (RetryMode.Reexecute == eventData.RetryMode)
            {
                ErrorLogging.LogError($"QSDevartAppender::OnConnectionLost retry{eventData.AttemptNumber}, reconnecting...");
            }
            else
            {
                ErrorLogging.LogError($"QSDevartAppender::OnConnectionLost connection status{_dbConnection?.State}, aborting...");
            }           
        }

        public void OnConnectionStateChange(object sender, StateChangeEventArgs stateChangeData)
        {
            // Any switch to Closed starts a new Connect, which replaces both the connection and
            // the loader.
            if (ConnectionState.Closed == stateChangeData.CurrentState)
            {
                Connect();
            }
        }

        public void OnLoadError(object sender, PgSqlLoaderErrorEventArgs errorData)
        {
            StringBuilder bldr = new StringBuilder("QSDevartAppender::OnLoadError");

            PgSqlException loadException = errorData.Exception;
            bldr.AppendFormat(" Exception: {0}", loadException.Message);
            bldr.AppendFormat(" Detail: {0}", loadException.DetailMessage);

            // Starts at the inner exception because the outer message and its detail are already
            // appended above.
            for (Exception ex = loadException.InnerException; ex != null; ex = ex.InnerException)
            {
                bldr.AppendFormat(" Inner Exception: {0}", ex.Message);
            }

            ErrorLogging.LogError(bldr.ToString());
        }

        public override void ActivateOptions()
        {
            base.ActivateOptions();

            Connect();

            // BufferFlushTimeout must be set before this runs: its value is copied into the
            // evaluator here, and later changes aren't seen.
            Evaluator = new QSPeriodicFlush(_bufferFlushTimeout);
        }

        public void Dispose()
        {
            try
            {
                if (_dbConnection != null)
                {
                    // The state handler is detached first so that closing the connection in
                    // Disconnect doesn't reach OnConnectionStateChange and reconnect.
                    _dbConnection.StateChange -= OnConnectionStateChange;
                }

                Disconnect();
            }
            catch (Exception ex)
            {
                StringBuilder bldr = new StringBuilder("QSDevartAppender::Dispose failed!");

                for (Exception e = ex; e != null; e = e.InnerException)
                {
                    bldr.AppendFormat(" Exception: {0}", e.Message);
                }

                ErrorLogging.LogError(bldr.ToString());
            }
        }

        protected override void SendBuffer(LoggingEvent[] events)
        {

            // With no loader, or a connection that isn't Open, the whole batch is discarded and
            // only its size is logged; nothing is retried.
            if (_dbLoader == null || _dbConnection?.State != ConnectionState.Open)
            {
                ErrorLogging.LogError($"QSDevartAppender::SendBuffer invalid connection state; {events.Length} message(s) lost!");
                return;
            }

            try
            {
                // The loader is opened for each batch and closed in finally, whether or not a row
                // failed.
                _dbLoader.Open();
                foreach (LoggingEvent loggingEvent in events)
                {
                    // Timestamps are written in UTC; host name, process name, process id and
                    // payload come from event properties and become null when a property is
                    // absent.
                    _dbLoader.SetValue(TIMESTAMP_FIELD, loggingEvent.TimeStampUtc);
                    _dbLoader.SetValue(LEVEL_FIELD, loggingEvent.Level.DisplayName);

                    _dbLoader.SetValue(THREAD_FIELD, loggingEvent.ThreadName);
                    _dbLoader.SetValue(LOGGER_FIELD, loggingEvent.LoggerName);

                    _dbLoader.SetValue(PROCESS_HOST_FIELD, loggingEvent.LookupProperty("log4net:HostName")?.ToString());
                    _dbLoader.SetValue(PROCESS_NAME_FIELD, loggingEvent.LookupProperty(QSLog.PROCESS_NAME)?.ToString());
                    _dbLoader.SetValue(PROCESS_ID_FIELD, loggingEvent.LookupProperty(QSLog.PROCESS_ID)?.ToString());
                    
                    _dbLoader.SetValue(PAYLOAD_FIELD, loggingEvent.LookupProperty(QSLog.ADDED_COLS)?.ToString());
                    // NextRow ends the current row so that the following SetValue calls fill a new
                    // one.
                    _dbLoader.NextRow();
                }

                // reset flush timer after successful insert
                (Evaluator as QSPeriodicFlush)?.Reset();
            }
            catch (Exception ex)
            {
                StringBuilder bldr = new StringBuilder("QSDevartAppender::SendBuffer failed!");

                for (Exception e = ex; e != null; e = e.InnerException)
                {
                    bldr.AppendFormat(" Exception: {0}", e.Message);
                }

                ErrorLogging.LogError(bldr.ToString());
            }
            finally
            {
                _dbLoader.Close();
            }
        }

        private bool Connect()
        {
            try
            {
                // Disconnecting first makes a reconnect release the previous loader and connection
                // before new ones are assigned.
                Disconnect();

                _dbConnection = new PgSqlConnection(_dbConnectionString)
                {
                    LocalFailover = true,
                    Unicode = true
                };

                _dbConnection.ConnectionLost += OnConnectionLost;
                _dbConnection.StateChange += OnConnectionStateChange;

                // If Open throws, the new unopened connection stays assigned, so SendBuffer drops
                // batches until a later Connect succeeds.
                _dbConnection.Open();

                _dbLoader = new PgSqlLoader(TARGET_TABLE, _dbConnection);
                _dbLoader.Error += OnLoadError;
                _dbLoader.Mode = PgSqlLoaderMode.Insert;
                // CreateColumns fills the loader's columns from public.log_entries; the SetValue
                // calls in SendBuffer address those columns by field name.
                _dbLoader.CreateColumns();
            }
            catch (Exception ex)
            {
                StringBuilder bldr = new StringBuilder("QSDevartAppender::Connect failed!");

                for (Exception e = ex; e != null; e = e.InnerException)
                {
                    bldr.AppendFormat(" Exception: {0}", e.Message);
                }

                ErrorLogging.LogError(bldr.ToString());
                return false;
            }

            return true;
        }

        private void Disconnect()
        {
            // The loader is closed before the connection it writes through.
            _dbLoader?.Close(); // Uninitialize

            _dbConnection?.Close(); // Uninitialize
        }
    }
}
