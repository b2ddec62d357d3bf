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
        /// <summary>The log GetLog returns; a program may point it at its own logger.</summary>
        public static string LogName { get; set; } = "Connector";

        /// <summary>The log4net repository GetLog reads from, when a program created its own.</summary>
        public static string RepositoryName { get; set; }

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
                File = Path.Combine(Logging.SdkLogHelper.GetLogDirectory(ExecutionMode.Child), program + (string.IsNullOrEmpty(logName) ? string.Empty : "_" + logName.Replace('\\', '_').Replace('/', '_')) + ".log"),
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
            return RepositoryName == null ? LogManager.GetLogger(typeof(LoggingService).Assembly, LogName) : LogManager.GetLogger(RepositoryName, LogName);
        }

        /// <summary>A new appender of the standard kind, with the connector's pattern layout.</summary>
        public static IAppender GetDefaultAppender(StandardL4NAppenders kind)
        {
            var layout = new PatternLayout("%date [%thread] %-5level %logger [%property{pipeName}] - %message%newline%exception");
            layout.ActivateOptions();
            AppenderSkeleton appender;
            if (kind == StandardL4NAppenders.Memory)
            {
                appender = new MemoryAppender { Name = "Memory" };
            }
            else
            {
                appender = new ConsoleAppender { Name = "Console" };
            }
            appender.Layout = layout;
            appender.ActivateOptions();
            return appender;
        }
    }

    public enum StandardL4NAppenders
    {
        Memory,
        Console
    }
}
