/*
 * Lets a log4net pattern layout start or stop a checksum over the logged output. The converter
 * option names a command and an event property key, for example "stop:chk", and the property under
 * that key must be an IChecksumController. "start" tells the controller to begin; "stop" ends the
 * calculation and writes the resulting hash as lowercase hex. Any misconfiguration only logs an
 * internal warning and writes nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;
using log4net.Util;
using SelneTro.Logging.Configuration;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class ChecksumPatternConverter : PatternLayoutConverter
    {
        #region Fields

        private static readonly Type _declaringType = typeof(ChecksumPatternConverter);

        #endregion

        #region PatternLayoutConverter override

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "log4net.Util.LogLog.Warn(System.Type,System.String)")]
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

            if (string.IsNullOrWhiteSpace(Option))
            {
                if (LogLog.IsWarnEnabled)
                {
                    LogLog.Warn(_declaringType, "Option for checksum pattern converter is not specified. Checksum calculation disabled.");
                }
                return;
            }

            // Splits on every colon: part 0 is the command and part 1 the property key. Any
            // further parts are ignored, so "start:chk:x" still uses the key "chk".
            var optionParts = Option.Split(new[] { ':' });

            if (optionParts.Length < 2)
            {
                if (LogLog.IsWarnEnabled)
                {
                    LogLog.Warn(_declaringType, "Option for checksum pattern converter not in correct format: <start|stop>:<key>. Checksum calculation disabled.");
                }
                return;
            }

            var key = optionParts[1];
            // A missing property and a value of some other type both end up as null here.
            var controller = loggingEvent.Properties[key] as IChecksumController;
            if (controller == null)
            {
                if (LogLog.IsWarnEnabled)
                {
                    LogLog.Warn(_declaringType, "No controller interface returned by key. Checksum calculation disabled.");
                }
                return;
            }

            switch (optionParts[0])
            {
                case "start":
                    controller.StartCalculateChecksum();
                    break;
                case "stop":
                    var checksum = controller.StopCalculateChecksum();
                    // A null hash is treated as a stop that had no matching start, as the warning
                    // below says.
                    if (checksum != null)
                    {
                        writer.Write(checksum.ToHexString());
                    }
                    else if (LogLog.IsWarnEnabled)
                    {
                        LogLog.Warn(_declaringType, "Invalid hash returned by controller perhaps checksum calculation was never started.");
                    }
                    break;
                // Command matching is case-sensitive, so "Start" falls through to here.
                default:
                    if (LogLog.IsWarnEnabled)
                    {
                        LogLog.Warn(_declaringType, "Unrecognized command: " + optionParts[0] + ".");
                    }
                    break;
            }
        }
        #endregion
    }

}
