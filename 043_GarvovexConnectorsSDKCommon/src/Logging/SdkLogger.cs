using System;
using GarvovexView.Qvx.QvxLibrary.Logging;
using log4net;

namespace Garvovex.Connectors.SDK.Common.Logging
{
    /// <summary>The SDK's own log; it writes nothing until a program configures it.</summary>
    public static class SdkLogger
    {
        /// <summary>
        /// One shared static log named "SDK" serves every caller in the process.
        /// </summary>
        private static readonly StaticLog log = new StaticLog("SDK");

        public static void Configure(ILogger logger, string pipeName, bool logToFile = true)
        {
            log.Configure(logger, pipeName, logToFile);
        }

        public static void Configure(ILog logger, string pipeName)
        {
            log.Configure(logger, pipeName);
        }

        public static void Debug(string message) => log.Write(LoggingLevel.Debug, message);
        /// <summary>
        /// Info and Warn map to the Information and Warning levels. Debug, Error and Fatal keep
        /// their names.
        /// </summary>
        public static void Info(string message) => log.Write(LoggingLevel.Information, message);
        public static void Warn(string message) => log.Write(LoggingLevel.Warning, message);
        public static void Error(string message, Exception exception = null) => log.Write(LoggingLevel.Error, message, exception);
        public static void Fatal(string message, Exception exception = null) => log.Write(LoggingLevel.Fatal, message, exception);
    }
}
