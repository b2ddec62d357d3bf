/*
 * Turns a DateTime into basic-format ISO 8601 text with a time offset, written through a
 * StringWriter that uses the invariant culture.
 */
using System;
using System.Globalization;
using System.IO;
using SelneTro.Logging.log4net.DateFormatter;

namespace SelneTro.Logging.Utility
{
    public class TimestampConverter : IConverter<DateTime, string>
    {
        #region Fields

        private readonly Iso8601TimeOffsetDateFormatter _formatter = new Iso8601TimeOffsetDateFormatter(Iso8601Format.Basic);

        #endregion

        #region Public methods

        public string Convert(DateTime timestamp)
        {
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                // UTC values are shifted to local time first; local and unspecified values are
                // formatted as they are.
                _formatter.FormatDate(timestamp.Kind == DateTimeKind.Utc
                    ? timestamp.ToLocalTime()
                    : timestamp, writer);
                return writer.ToString();
            }
        }

        #endregion
    }
}
