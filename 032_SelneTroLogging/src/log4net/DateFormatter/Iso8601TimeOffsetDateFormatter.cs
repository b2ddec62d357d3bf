using System;
using System.Globalization;
using System.IO;
using System.Text;
using log4net.DateFormatter;

namespace SelneTro.Logging.log4net.DateFormatter
{
    /// <summary>
    /// An ISO 8601 date with a fractional second and the local UTC offset appended, for example
    /// 2020-01-02T03:04:05.678+01:00, or 20200102T030405.678+0100 in the Basic format.
    /// </summary>
    public class Iso8601TimeOffsetDateFormatter : Iso8601DateFormatter
    {
        // Constructor

        public Iso8601TimeOffsetDateFormatter(Iso8601Format format)
        {
            _format = format;

            //Setting the initial isDaylightSavingTime/timeOffset based on today. This is so we don't have to check everything during the logging if time has past the daylight saving time.
            var todaysDate = DateTime.Now;
            // The flag is stored inverted on purpose, so that the mismatch check in
            // GetUtcTimeOffset fires on this first call and fills in _timeOffset.
            _isDaylightSavingTime = !(todaysDate.IsDaylightSavingTime());
            // The offset is computed here first. FormatDate recomputes it only when the
            // daylight-saving state of the date being formatted differs from the stored one.
            _timeOffset = GetUtcTimeOffset(todaysDate);
        }

        // Interface Methods

        /// <summary>
        /// Renders the date into a string. Format is "yyyy-MM-ddTHH:mm:ss.fff" followed by the UTC offset.
        /// </summary>
        /// <param name="dateToFormat">The <see cref="DateTime"/> that is being formatted.</param>
        /// <param name="writer">The <see cref="TextWriter"/> that the date is written to.</param>
        public override void FormatDate(DateTime dateToFormat, TextWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            StringBuilder buffer = new StringBuilder(23);

            using (StringWriter stringWriter = new StringWriter(buffer, CultureInfo.InvariantCulture))
            {
                base.FormatDate(dateToFormat, stringWriter);
            }

            // These positions assume the base output "yyyy-MM-dd HH:mm:ss,fff", where the date and
            // time are separated by a space and the milliseconds by a comma.
            buffer[10] = 'T';
            buffer[19] = '.';
            
            if (_format == Iso8601Format.Basic)
            {
                // Dashes are removed only after the fixed-index edits, because removing them first
                // would shift positions 10 and 19.
                buffer.Replace("-", string.Empty);
                buffer.Replace(":", string.Empty);               
            }

            writer.Write(buffer);
            // The offset follows the daylight-saving state of the date being formatted, read as
            // local time so that a date of another kind still gets a numeric offset.
            writer.Write(GetUtcTimeOffset(DateTime.SpecifyKind(dateToFormat, DateTimeKind.Local)));
        }

        private string GetUtcTimeOffset(DateTime dateToFormat)
        {
            bool isCurentDaylightSavingTime = dateToFormat.IsDaylightSavingTime();
            if (isCurentDaylightSavingTime != _isDaylightSavingTime)
            {
                // The "fK" format is used and the fraction digit is stripped, leaving just the
                // offset, for example "+01:00".
                _timeOffset = dateToFormat.ToString("fK", CultureInfo.InvariantCulture).Substring(1);
                _isDaylightSavingTime = isCurentDaylightSavingTime;

                if (_format == Iso8601Format.Basic)
                {
                    _timeOffset = _timeOffset.Replace(":", string.Empty);
                }
            }

            return _timeOffset;
        }

        private readonly Iso8601Format _format;
        private bool _isDaylightSavingTime;
        private string _timeOffset;
    }
}
