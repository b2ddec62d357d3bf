/*
 * Buffers events for log4net remoting and sends the buffer when an event arrives more than
 * BufferFlushTimeout seconds after the last send.
 */
using log4net.Appender;
using log4net.Core;
using System;

// ReSharper disable once CheckNamespace
namespace SelneTro.Logging.log4net.Appender
{
    class QSRemotingAppender : RemotingAppender
    {
        public int BufferFlushTimeout { get; set; }

        public override void ActivateOptions()
        {
            base.ActivateOptions();
            // Set after the base activation, so the time rule replaces any evaluator that came
            // from configuration.
            base.Evaluator = new QSPeriodicFlush(BufferFlushTimeout);
        }

        protected override void SendBuffer(LoggingEvent[] events)
        {
            base.SendBuffer(events);
            (Evaluator as QSPeriodicFlush)?.Reset();
        }

        class QSPeriodicFlush : ITriggeringEventEvaluator
        {
            private DateTime _referenceTimestamp;
            private int _timeoutSeconds;

            public QSPeriodicFlush(int timeoutSeconds)
            {
                _referenceTimestamp = DateTime.Now;
                _timeoutSeconds = timeoutSeconds;
            }

            public bool IsTriggeringEvent(LoggingEvent loggingEvent)
            {
                // This is checked only when an event arrives. With a 30-second timeout, an event
                // 31 seconds after the reference triggers a send, and one at exactly 30 seconds
                // does not.
                return _timeoutSeconds < DateTime.Now.Subtract(_referenceTimestamp).TotalSeconds;
            }

            public void Reset()
            {
                _referenceTimestamp = DateTime.Now;
            }
        }
    }
}
