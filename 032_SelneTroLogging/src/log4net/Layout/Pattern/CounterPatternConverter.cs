/*
 * Writes a running count into each formatted log line. The count starts at 1 and wraps back to 1
 * after it reaches the threshold given as the converter option.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;
using log4net.Util;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class CounterPatternConverter : PatternLayoutConverter, IOptionHandler
    {
        #region Fields
        private long _counter;
        private long _rollThreshold = long.MaxValue;

        private static readonly Type _declaringType = typeof(CounterPatternConverter);

        #endregion

        #region PatternLayoutConverter override

        protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (loggingEvent == null)
            {
                throw new ArgumentNullException("loggingEvent");
            }

            // With a threshold of 3 the output runs 1, 2, 3, 1, 2. Once the counter equals the
            // threshold it is reset to 0, then incremented before it is written.
            if (_counter >= _rollThreshold)
            {
                _counter = 0;
            }

            _counter++;
            writer.Write(_counter);
        }

        #endregion 

        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "MaxValue")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Warn(System.Type,System.String)")]
        public void ActivateOptions()
        {
            // A blank or non-numeric option falls back to long.MaxValue. The reset below is needed
            // because a failed TryParse leaves 0 in the field.
            if (string.IsNullOrWhiteSpace(Option) || !long.TryParse(Option, out _rollThreshold))
            {
                if (LogLog.IsWarnEnabled)
                {
                    LogLog.Warn(_declaringType, "Could not parse rollover threshold. Using long.MaxValue.");
                }
                _rollThreshold = long.MaxValue;
            }
        }

    }
}
