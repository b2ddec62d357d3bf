/*
 * Chooses and configures a QVX logger from a type string compared case-insensitively. XML, JSON,
 * CONSOLE and SET-KEY-CONSOLE select their own loggers. A null, blank or unrecognised type falls
 * back to the default logger, an unrecognised one only after a DebugHelper failure. For example,
 * "json" yields a CustomJsonLogger configured with the given name, directory and level.
 */
using Garvovex.Connectors.SDK.Common.Logging;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using System;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
    public static class WrappedLoggerFactory
    {
        public static ILogger CreateLogger(
            string logName,
            string logDirectory,
            LoggingLevel level,
            string type)
        {
            if (!string.IsNullOrWhiteSpace(type))
            {
                if (type.ToUpperInvariant().Equals("XML"))
                    return CreateXmlLogger(logName, logDirectory, level);
                if (type.ToUpperInvariant().Equals("JSON"))
                    return CreateJsonLogger(logName, logDirectory, level);
                if (type.ToUpperInvariant().Equals("CONSOLE"))
                    return CreateConsoleLogger(logName, level);
                // The else belongs only to this last test. The earlier matches all return, so
                // every other non-blank value reaches DebugHelper.Fail and then the default
                // logger.
                if (type.ToUpperInvariant().Equals("SET-KEY-CONSOLE"))
                    return CreateSetKeyConsoleLogger();
                else
                    DebugHelper.Fail("Unexpected logging type '" + type + "', creating standard logger.");
            }

            return CreateDefaultLogger(logName, logDirectory, level);
        }

        public static ILogger CreateConsoleLogger(
            string logName,
            LoggingLevel level)
        {
            var logger = new JsonConsoleLogger();
            logger.Configure(logName, level);
            return logger;
        }

        /// <summary>
        /// Takes no name, directory or level, so none of the caller's settings reach this logger.
        /// </summary>
        public static ILogger CreateSetKeyConsoleLogger()
        {
            return new SetKeyConsoleLogger();
        }

        public static ILogger CreateDefaultLogger(string logName, string logDirectory, LoggingLevel level)
        {
            var logger = new DefaultLogger();
            ((BaseLogger)logger).Configure(logName, logDirectory, level);
            return logger;
        }

        public static ILogger CreateXmlLogger(string logName, string logDirectory, LoggingLevel level)
        {
            var logger = new CustomXmlLogger();
            logger.Configure(logName, logDirectory, level);
            return logger;
        }

        public static ILogger CreateJsonLogger(string logName, string logDirectory, LoggingLevel level)
        {
            var logger = new CustomJsonLogger();
            logger.Configure(logName, logDirectory, level);
            return logger;
        }

    }
}
