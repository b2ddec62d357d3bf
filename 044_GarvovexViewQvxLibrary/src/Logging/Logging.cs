using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace GarvovexView.Qvx.QvxLibrary.Logging
{
    /// <summary>Levels from the most to the least severe; the second names are the same levels.</summary>
    public enum LoggingLevel
    {
        Off,
        Fatal,
        Error,
        Warning,
        Information,
        Debug,
        Verbose,
        None = Off,
        Warn = Warning,
        Info = Information
    }

    public interface ILogger
    {
        void Log(Type type, LoggingLevel level, string message, Exception exception, IDictionary<string, string> additionalInfo = null);
        void Shutdown();
    }

    /// <summary>
    /// A log4net logger: Configure gives it a rolling file named after the log in the directory,
    /// written with GetLayout; each entry carries its additional info as event properties.
    /// </summary>
    public abstract class BaseLogger : ILogger
    {
        private ILog log;

        public virtual void Configure(string logName, string logDirectory, LoggingLevel level)
        {
            // A program started by hand has no pipe to name its log after: the log takes the program's name.
            logName = logName ?? Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            var repositoryName = "QvxLogger." + logName;
            var repository = Array.Exists(LogManager.GetAllRepositories(), r => r.Name == repositoryName)
                ? LogManager.GetRepository(repositoryName)
                : LogManager.CreateRepository(repositoryName);
            var hierarchy = (Hierarchy)repository;
            var layout = GetLayout();
            layout.ActivateOptions();
            var appender = new RollingFileAppender
            {
                File = Path.Combine(logDirectory ?? Path.GetTempPath(), logName + ".log"),
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaximumFileSize = "10MB",
                MaxSizeRollBackups = 5,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock(),
            };
            appender.ActivateOptions();
            hierarchy.Root.RemoveAllAppenders();
            hierarchy.Root.AddAppender(appender);
            hierarchy.Root.Level = MapToLog4netLevel(level);
            hierarchy.Configured = true;
            log = LogManager.GetLogger(repositoryName, logName);
        }

        /// <summary>Uses the given log4net log as it is configured.</summary>
        public void Configure(ILog log)
        {
            this.log = log;
        }

        protected virtual LayoutSkeleton GetLayout()
        {
            return new PatternLayout("%date [%thread] %-5level %logger - %message%newline%exception");
        }

        protected ILog GetLog()
        {
            return log ?? LogManager.GetLogger(typeof(BaseLogger));
        }

        protected static Level MapToLog4netLevel(LoggingLevel level)
        {
            switch (level)
            {
                case LoggingLevel.Off: return Level.Off;
                case LoggingLevel.Fatal: return Level.Fatal;
                case LoggingLevel.Error: return Level.Error;
                case LoggingLevel.Warning: return Level.Warn;
                case LoggingLevel.Information: return Level.Info;
                case LoggingLevel.Debug: return Level.Debug;
                default: return Level.Verbose;
            }
        }

        public virtual void Log(Type type, LoggingLevel level, string message, Exception exception, IDictionary<string, string> additionalInfo = null)
        {
            var loggingEvent = new LoggingEvent(type, GetLog().Logger.Repository, GetLog().Logger.Name, MapToLog4netLevel(level), message, exception);
            if (additionalInfo != null)
            {
                foreach (var pair in additionalInfo) loggingEvent.Properties[pair.Key] = pair.Value;
            }
            GetLog().Logger.Log(loggingEvent);
        }

        public virtual void Shutdown()
        {
            GetLog().Logger.Repository.Shutdown();
        }
    }

    /// <summary>The plain file logger with the pattern layout.</summary>
    public class DefaultLogger : BaseLogger
    {
    }

    public static class AdditionalInfoHelper
    {
        /// <summary>The pipe, the source and the engine call's app, user and session, then the custom properties.</summary>
        public static IDictionary<string, string> GetAdditionalInfo(string pipeName, string source, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            var result = new Dictionary<string, string>();
            if (pipeName != null) result["pipeName"] = pipeName;
            if (source != null) result["source"] = source;
            if (engineCallContext?.AppId != null) result["appId"] = engineCallContext.AppId;
            if (engineCallContext?.UserId != null) result["userId"] = engineCallContext.UserId;
            if (engineCallContext?.EngineSessionId != null) result["engineSessionId"] = engineCallContext.EngineSessionId;
            if (customLogProperties != null)
            {
                foreach (var pair in customLogProperties) result[pair.Key] = pair.Value;
            }
            return result;
        }
    }

    /// <summary>Hands an ILog to the ILogger interface.</summary>
    internal class Log4NetLogger : BaseLogger
    {
        public Log4NetLogger(ILog log)
        {
            Configure(log);
        }
    }

    /// <summary>
    /// A named static log (QvxLogger for the library, others by their own name): it writes through
    /// the ILogger it was configured with, adding the pipe name; before that it writes nothing.
    /// </summary>
    public class StaticLog
    {
        private readonly string source;
        private ILogger logger;
        private string pipeName;

        public StaticLog(string source)
        {
            this.source = source;
        }

        public bool IsConfigured => logger != null;

        /// <summary>logToFile false leaves the logger's own appenders as they are; true also adds a file in the temp folder.</summary>
        public void Configure(ILogger logger, string pipeName, bool logToFile = true)
        {
            if (logToFile && logger is BaseLogger baseLogger)
            {
                baseLogger.Configure(source + (string.IsNullOrEmpty(pipeName) ? string.Empty : "_" + QvxPipe.TidyName(pipeName).Replace('\\', '_').Replace('/', '_')), Path.Combine(Path.GetTempPath(), "GarvovexConnectorLogs"), LoggingLevel.Information);
            }
            this.logger = logger;
            this.pipeName = pipeName;
        }

        public void Configure(ILog log, string pipeName)
        {
            Configure(new Log4NetLogger(log), pipeName, false);
        }

        public void Write(LoggingLevel level, string message, Exception exception = null)
        {
            logger?.Log(typeof(StaticLog), level, message, exception, AdditionalInfoHelper.GetAdditionalInfo(pipeName, source, null));
        }
    }

    public static class QvxLogger
    {
        private static readonly StaticLog log = new StaticLog("QVX");

        public static bool IsConfigured => log.IsConfigured;

        public static void Configure(ILogger logger, string pipeName, bool logToFile = true)
        {
            log.Configure(logger, pipeName, logToFile);
        }

        public static void Configure(ILog logger, string pipeName)
        {
            log.Configure(logger, pipeName);
        }

        public static void Debug(string message) => log.Write(LoggingLevel.Debug, message);
        public static void Info(string message) => log.Write(LoggingLevel.Information, message);
        public static void Warn(string message) => log.Write(LoggingLevel.Warning, message);
        public static void Error(string message, Exception exception = null) => log.Write(LoggingLevel.Error, message, exception);
        public static void Fatal(string message, Exception exception = null) => log.Write(LoggingLevel.Fatal, message, exception);
    }
}
