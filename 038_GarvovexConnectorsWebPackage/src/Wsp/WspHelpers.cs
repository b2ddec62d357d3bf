/*
 * Small path and date helpers. FormatFilePath turns backslashes into forward slashes, and
 * FormatClientPath does the reverse and adds a leading backslash. The two ParseDateTime methods
 * turn a date string in a given format into a Unix time value from UnixTime.ConvertToUnixTime,
 * returning 0 when the input is not a string or does not parse.
 */
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Globalization;

namespace Garvovex.Connectors.WebPackage.Wsp
{
    public static class WspHelpers
    {
        /// <summary>
        /// There is no null check, so a null path throws NullReferenceException.
        /// </summary>
        public static string FormatFilePath(this string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// Logs a warning for a non-string input, while the IgnoreNonStrings variant returns 0
        /// silently. Both return 0 on a parse failure.
        /// </summary>
        public static long ParseDateTime(object obj, string format, IQwcLogger logger)
        {
            if (false == (obj is string))
            {
                // Only strings can be parsed
                logger.Warn(typeof(WspHelpers), string.Format("Could not parse object '{0}' using format '{1}'.", obj, format));
                return 0L;
            }
            else
            {
                return ParseDateTimeString(obj, format, logger);
            }
        }

        public static long ParseDateTimeIgnoreNonStrings(object obj, string format, IQwcLogger logger)
        {
            if (false == (obj is string))
            {
                // Only strings can be parsed
                return 0L;
            }
            else
            {
                return ParseDateTimeString(obj, format, logger);
            }
        }

        private static long ParseDateTimeString(object obj, string format, IQwcLogger logger)
        {
            var datetimeStr = obj as string;
            try
            {
                // The text must match the format exactly. The invariant culture is used, and the
                // result is adjusted to UTC before conversion.
                var dt = DateTime.ParseExact(datetimeStr, format, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                var ms = UnixTime.ConvertToUnixTime(dt);

                return ms;
            }
            catch (Exception ex)
            {
                logger.Warn(typeof(WspHelpers), ex, "Could not parse string '" + datetimeStr + "' using format '" + format + "'.");
            }
            return 0L;
        }

        /// <summary>
        /// Null or blank paths are returned unchanged. Otherwise "data/in/x.csv" becomes
        /// "\data\in\x.csv", and a path that already starts with a backslash gets no second one.
        /// </summary>
        public static string FormatClientPath(this string path)
        {
            if (string.IsNullOrWhiteSpace(path))
        {
                return path;
            }

            string formattedPath = path.Replace('/', '\\');

            if (!formattedPath.StartsWith("\\"))
            {
                formattedPath = "\\" + formattedPath;
            }

            return formattedPath;
        }
    }
}
