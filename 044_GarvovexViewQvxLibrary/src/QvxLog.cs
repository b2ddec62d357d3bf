using System;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// The library's own log. It writes nothing until a program hands it a log4net log.
    /// </summary>
    public static class QvxLog
    {
        private static log4net.ILog externalLog;

        public static void SetExternalLog(log4net.ILog log)
        {
            externalLog = log;
        }

        public static void Log(QvxLogFacility facility, QvxLogSeverity severity, string message)
        {
            var log = externalLog;
            message = facility == QvxLogFacility.Audit ? "AUDIT: " + message : message;
            if (log == null)
            {
                // Without a log4net log the library writes through QvxLogger, when a program configured it.
                Logging.QvxLogger.Debug(severity + ": " + message);
                return;
            }
            switch (severity)
            {
                case QvxLogSeverity.Debug: log.Debug(message); break;
                case QvxLogSeverity.Notice: log.Info(message); break;
                case QvxLogSeverity.Warning: log.Warn(message); break;
                default: log.Error(message); break;
            }
        }
    }
}
