using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Garvovex.Connectors.SDK.Common
{
    /// <summary>
    /// The connector's log4net setup: a rolling file in the temp folder, named after the program and
    /// the log name (the engine's second argument), with the properties the pattern refers to.
    /// </summary>
    public static class LoggingService
    {
        private const string LogName = "Connector";

        public static void Configure(string logName, string level, string pattern, string maximumFileSize, int maxSizeRollBackups)
        {
            var program = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            GlobalContext.Properties["pipeName"] = logName ?? string.Empty;
            GlobalContext.Properties["hostname"] = Environment.MachineName;
            GlobalContext.Properties["productVersion"] = VersionUtils.GetProductVersion();

            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LoggingService).Assembly);
            var layout = new PatternLayout(pattern);
            layout.ActivateOptions();
            var appender = new RollingFileAppender
            {
                File = Path.Combine(Path.GetTempPath(), "GarvovexConnectorLogs", program + (string.IsNullOrEmpty(logName) ? string.Empty : "_" + logName.Replace('\\', '_').Replace('/', '_')) + ".log"),
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaximumFileSize = maximumFileSize,
                MaxSizeRollBackups = maxSizeRollBackups,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock(),
            };
            appender.ActivateOptions();
            hierarchy.Root.RemoveAllAppenders();
            hierarchy.Root.AddAppender(appender);
            hierarchy.Root.Level = hierarchy.LevelMap[level ?? "INFO"] ?? Level.Info;
            hierarchy.Configured = true;
        }

        public static ILog GetLog()
        {
            return LogManager.GetLogger(typeof(LoggingService).Assembly, LogName);
        }
    }
}
