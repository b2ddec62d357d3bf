/*
 * Sends connector log messages through one static sink, either a log4net logger or an ILogger, and
 * the log4net logger is used when both are set. One Configure overload runs at startup to set the
 * sink, the pipe name and whether messages get a text prefix. A second Configure call throws
 * unless isTestRun is true or TurnOffConfigureCheckForTest was called first. Each level has a
 * short overload that passes the unavailable call context, and messages are dropped while no sink
 * is set.
 */
namespace Garvovex.Connectors.Odbc.Logging
{
    using System;
    using System.Collections.Generic;
    using GarvovexView.Qvx.QvxLibrary;
    using GarvovexView.Qvx.QvxLibrary.Logging;

    public static class ODBCLogger
    {
        /// <summary>
        /// Disables the repeat-configuration check for the rest of the process; no member here sets
        /// _configureCheck back to true.
        /// </summary>
        public static void TurnOffConfigureCheckForTest()
        {
            _configureCheck = false;
        }

        /// <summary>
        /// Checks for a sink set earlier before the public overload assigns its own, so a second
        /// call to either overload trips the check. This sets the pipe name and decoration but not
        /// the sink.
        /// </summary>
        private static void Configure(string pipeName, bool isTestRun = false, bool decorateMessage = true)
        {
            if (_configureCheck)
            {
                if (_logger != null || _log != null)
                {
                    if (!isTestRun)
                    {
                        throw new InvalidOperationException("Configure called more than once!");
                    }
                }
            }

            _pipeName = pipeName;
            _decorateMessage = decorateMessage;
        }

        public static void Configure(ILogger logger, string pipeName, bool isTestRun = false, bool decorateMessage = true)
        {
            Configure(pipeName, isTestRun, decorateMessage);

            _logger = logger;
        }

        public static void Configure(log4net.ILog log, string pipeName, bool isTestRun = false, bool decorateMessage = true)
        {
            Configure(pipeName, isTestRun, decorateMessage);

            _log = log;
        }

        public static void Info(string message)
        {
            Info(message, EngineCallContext.UnavailableEngineCallContext);
        }

        public static void Info(string message, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            if (_log != null)
            {
                _log.Info(DecorateMessage(engineCallContext, message));
            }
            else if (_logger != null)
            {
                // The ILogger path receives the undecorated message, and pipe name, source and
                // context go as structured additional info instead.
                _logger.Log(typeof(ODBCLogger), LoggingLevel.Information, message, null, AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
            }
        }

        public static void Fatal(string message, Exception ex = null)
        {
            Fatal(message, EngineCallContext.UnavailableEngineCallContext, ex);
        }

        public static void Fatal(string message, EngineCallContext engineCallContext, Exception ex = null, IDictionary<string, string> customLogProperties = null)
        {
            if (_log != null)
            {
                _log.Fatal(DecorateMessage(engineCallContext, message), ex);
            }
            else if (_logger != null)
            {
                _logger.Log(typeof(ODBCLogger), LoggingLevel.Fatal, message, ex, AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
            }
        }

        public static void Error(string message, Exception ex = null)
        {
            Error(message, EngineCallContext.UnavailableEngineCallContext, ex);
        }

        public static void Error(string message, EngineCallContext engineCallContext, Exception ex = null, IDictionary<string, string> customLogProperties = null)
        {
            if (_log != null)
            {
                _log.Error(DecorateMessage(engineCallContext, message), ex);
            }
            else if (_logger != null)
            {
                _logger.Log(typeof(ODBCLogger), LoggingLevel.Error, message, ex, AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
            }
        }

        public static void Warn(string message)
        {
            Warn(message, EngineCallContext.UnavailableEngineCallContext);
        }

        public static void Warn(string message, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            if (_log != null)
            {
                _log.Warn(DecorateMessage(engineCallContext, message));
            }
            else if (_logger != null)
            {
                _logger.Log(typeof(ODBCLogger), LoggingLevel.Warning, message, null, AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
            }
        }

        public static void Debug(string message)
        {
            Debug(message, EngineCallContext.UnavailableEngineCallContext);
        }

        public static void Debug(string message, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            if (_log != null)
            {
                _log.Debug(DecorateMessage(engineCallContext, message));
            }
            else if (_logger != null)
            {
                // Debug maps to LoggingLevel.Verbose on the ILogger path.
                _logger.Log(typeof(ODBCLogger), LoggingLevel.Verbose, message, null, AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
            }
        }

        private static string DecorateMessage(EngineCallContext engineCallContext, string message)
        {
            // A null context falls back to the unavailable one so GetLogInfoSummary can be called.
            // With decoration on and pipe "p1", the result is "PipeName=p1 Source=ODBC <summary>
            // Message=text".
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_decorateMessage)
            {
                return "PipeName=" + _pipeName + " Source=" + _source + " " + engineCallContext.GetLogInfoSummary() + " Message=" + message;
            }

            return message;
        }

        private static ILogger _logger;

        private static log4net.ILog _log;

        private static string _pipeName;

        /// <summary>
        /// Starts false, but each Configure call sets it from its decorateMessage argument, which
        /// defaults to true.
        /// </summary>
        private static bool _decorateMessage;

        /// <summary>
        /// Fixed source label used both in the text prefix and in the ILogger additional info.
        /// </summary>
        private static string _source = "ODBC";

        private static bool _configureCheck = true;
    }
}
