/*
 * Renders DateTime values as ISO 8601 text with millisecond precision, in basic or extended
 * layout, followed by either a local offset or a UTC marker. Values of unspecified kind get no
 * offset at all; local and UTC values are first converted to the chosen offset type.
 */
using System;
using System.Globalization;
using System.IO;
using log4net.ObjectRenderer;
using log4net.Util;
using SelneTro.Logging.log4net.DateFormatter;

namespace SelneTro.Logging.log4net.ObjectRenderer
{
    public class Iso8601DateTimeRenderer : IObjectRenderer
    {
        #region Fields

        private readonly Iso8601Format _format;
        private readonly Iso8601TimeOffset _timeOffsetType;
        private readonly string _basicPattern;

        #endregion

        #region Constructor

        public Iso8601DateTimeRenderer(Iso8601Format format, Iso8601TimeOffset timeOffsetType)
        {
            _format = format;
            _timeOffsetType = timeOffsetType;
            // Basic drops the date and time separators and extended keeps them; the offset suffix
            // is added on each call.
            _basicPattern = format == Iso8601Format.Basic
                ? "yyyyMMddTHHmmss.fff"
                : "yyyy-MM-ddTHH:mm:ss.fff";
        }

        #endregion

        #region Overriden implementation of IObjectRenderer

        public void RenderObject(RendererMap rendererMap, object obj, TextWriter writer)
        {
            if (rendererMap == null)
            {
                throw new ArgumentNullException("rendererMap");
            }

            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (obj == null)
            {
                writer.Write(SystemInfo.NullText);
                return;
            }

            if (!(obj is DateTime))
            {
                throw new ArgumentException("Not a DateTime.", "obj");
            }

            var dateTime = (DateTime)obj;

            // Without a known kind there is no real offset to write, so the time is written as it
            // stands.
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                writer.Write(dateTime.ToString(_basicPattern, CultureInfo.InvariantCulture));
            }
            else
            {
                // Any other offset type value writes nothing.
                switch (_timeOffsetType)
                {
                    case Iso8601TimeOffset.LocalTime:
                        if (dateTime.Kind == DateTimeKind.Utc)
                        {
                            dateTime = dateTime.ToLocalTime();
                        }
                        // The K specifier appends the local offset, such as "+02:00". In basic
                        // layout the 19-character timestamp is followed by the sign and hour
                        // digits at positions 19 to 21, which puts the colon at 22, so "+02:00"
                        // becomes "+0200".
                        var dateTimeString = dateTime.ToString(_basicPattern + "K", CultureInfo.InvariantCulture);
                        if (_format == Iso8601Format.Basic)
                        {
                            dateTimeString = dateTimeString.Remove(22, 1); // 22 is the position of the ':' in the time offset part.
                        }
                        writer.Write(dateTimeString);
                        break;
                    case Iso8601TimeOffset.Utc:
                        if (dateTime.Kind == DateTimeKind.Local)
                        {
                            dateTime = dateTime.ToUniversalTime();
                        }
                        // Z is not a format specifier, so it is copied as a literal UTC marker.
                        writer.Write(dateTime.ToString(_basicPattern + "Z", CultureInfo.InvariantCulture));
                        break;
                }
            }
        }

        #endregion
    }
}
