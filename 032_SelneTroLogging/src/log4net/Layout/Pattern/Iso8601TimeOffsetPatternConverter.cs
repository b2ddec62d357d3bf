/*
 * Writes the logging event's timestamp in basic ISO 8601 form with its time offset. Every instance
 * of this converter shares one static formatter, and both arguments must be non-null.
 */
using System;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;
using SelneTro.Logging.log4net.DateFormatter;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class Iso8601TimeOffsetPatternConverter : PatternLayoutConverter
    {
        #region Fields

        private static readonly Iso8601TimeOffsetDateFormatter _formatter = new Iso8601TimeOffsetDateFormatter(Iso8601Format.Basic);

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

            // The timestamp is passed as log4net recorded it; no time zone conversion is done
            // here.
            _formatter.FormatDate(loggingEvent.TimeStamp, writer);
        }
        #endregion
    }
}
