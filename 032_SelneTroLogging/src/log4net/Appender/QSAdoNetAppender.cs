/*
 * Extends log4net's AdoNetAppender so that buffered events are also flushed on elapsed time and
 * each event is inserted by its own command. A stopwatch started at construction is checked after
 * every Append, and once BufferFlushTimeout seconds have passed it calls Flush, which sends the
 * buffer. SendBuffer restarts the stopwatch as well. Because the check only runs when an event
 * arrives, an idle appender is not flushed by time. Failed parameterised inserts are logged
 * through ErrorLogging and the loop continues with the next event.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using log4net.Appender;
using log4net.Core;
using log4net.Util;
using SelneTro.Logging.log4net.Util;

namespace SelneTro.Logging.log4net.Appender
{
    internal class QSAdoNetAppender : AdoNetAppender
    {
        private int m_bufferFlushTimeout;
        private Stopwatch m_stopwatch;

        public QSAdoNetAppender()
        {
            // Zero turns the time-based flush off, because CheckTimerAndFlush requires a positive
            // value.
            m_bufferFlushTimeout = 0;
            m_stopwatch = Stopwatch.StartNew();
        }

        public int BufferFlushTimeout
        {
            get { return m_bufferFlushTimeout; }
            set { m_bufferFlushTimeout = value; }
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            base.Append(loggingEvent);
            CheckTimerAndFlush();
        }

        protected override void Append(LoggingEvent[] loggingEvents)
        {
            base.Append(loggingEvents);
            CheckTimerAndFlush();
        }

        private void CheckTimerAndFlush()
        {
            // The timeout is in seconds: with 30, the first append at or after 30000 ms since the
            // last restart triggers the flush.
            if (m_bufferFlushTimeout > 0 && m_stopwatch.ElapsedMilliseconds >= (m_bufferFlushTimeout * 1000))
            {
                this.Flush();
                m_stopwatch.Restart();
            }
        }

        protected override void SendBuffer(IDbTransaction dbTran, LoggingEvent[] events)
        {
            // Restarting here covers every send, including those triggered by a full buffer, so
            // the timer measures time since the last batch went out.
            m_stopwatch.Restart();
            if (CommandText != null && CommandText.Trim() != "")
            {
                using (IDbCommand dbCmd = Connection.CreateCommand())
                {
                    dbCmd.CommandText = CommandText;
                    dbCmd.CommandType = CommandType;

                    if (dbTran != null)
                    {
                        dbCmd.Transaction = dbTran;
                    }

                    foreach (LoggingEvent e in events)
                    {
                        // Parameters are cleared and prepared again for each event so that values
                        // from the previous event don't carry over into the next insert.
                        dbCmd.Parameters.Clear();
                        foreach (AdoNetAppenderParameter param in m_parameters)
                        {
                            param.Prepare(dbCmd);
                            param.FormatValue(dbCmd, e);
                        }

                        try
                        {
                            dbCmd.Prepare();
                            dbCmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            StringBuilder bldr = new StringBuilder("");
                            bldr.AppendFormat("QSAdoNetAppender:SendBuffer db insert failed! {0} = {1}, {2} = {3}",
                                QSLog.MESSAGE_ID, e.Properties[QSLog.MESSAGE_ID],
                                QSLog.ADDED_COLS, e.Properties[QSLog.ADDED_COLS]);

                            // Walks the InnerException chain so that nested causes appear in the
                            // single logged line.
                            for (Exception ex1 = ex; ex1 != null; ex1 = ex1.InnerException)
                            {
                                bldr.AppendFormat(" Exception: {0}", ex1.Message);
                            }

                            ErrorLogging.LogError(bldr.ToString());
                        }
                    }
                }
            }
            else
            {

                // Without a configured CommandText, each event is rendered into a complete SQL
                // statement and run as text; exceptions on this path aren't caught and propagate
                // to the caller.
                using (IDbCommand dbCmd = Connection.CreateCommand())
                {
                    if (dbTran != null)
                    {
                        dbCmd.Transaction = dbTran;
                    }

                    foreach (LoggingEvent e in events)
                    {
                        string log = GetLogStatement(e);

                        LogLog.Debug(declaringType, "LogStatement [" + log + "]");

                        dbCmd.CommandText = log;
                        dbCmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private static readonly Type declaringType = typeof(QSAdoNetAppender);
    }
}
