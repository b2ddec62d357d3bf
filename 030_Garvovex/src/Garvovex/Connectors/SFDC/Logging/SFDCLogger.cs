/*
 * Gives the connector one static logging entry point that forwards each Info, Warn, Error, Fatal
 * and Debug call to either a log4net ILog or the QvxLibrary ILogger, whichever Configure stored.
 * The log4net path folds the pipe name, source and call-context summary into the message text
 * through DecorateMessage. The ILogger path passes the raw message and hands those values over as
 * separate additional info. All of this state is static and shared process-wide. Configure must
 * run before logging, because until a sink is stored every level method silently does nothing.
 */
using System.Collections.Generic;
using log4net;
using GarvovexView.Qvx.QvxLibrary;
using garvovexViewLogging = GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.SFDC.Logging
{
    public static class SFDCLogger
    {
        /// <summary>
        /// Sink used only when no log4net logger is set. It receives the undecorated message, with
        /// the pipe name, source, call context and custom properties passed separately as
        /// additional info.
        /// </summary>
        private static garvovexViewLogging.ILogger _logger;
        /// <summary>
        /// When this is set, it takes precedence in every level method, even if the ILogger sink
        /// was also configured.
        /// </summary>
        private static ILog _log;

        private static string _pipeName;
        private static bool _decorateMessage;
        /// <summary>
        /// Fixed source tag. It is written into every decorated message and passed to the
        /// additional-info helper.
        /// </summary>
        private static string _source = "SFDC";

        /// <summary>
        /// While true, a repeated Configure call outside a test run throws. Once
        /// TurnOffConfigureCheckForTest clears it, it stays cleared for the rest of the process,
        /// because nothing here sets it back.
        /// </summary>
        private static bool _configureCheck = true;

        public static void TurnOffConfigureCheckForTest()
        {
            _configureCheck = false;
        }

        /// <summary>
        /// Shared first step of both public overloads. It runs before the sink field is assigned,
        /// so it sees only sinks stored by earlier calls. With the check on, configuring any sink
        /// after one already exists throws unless isTestRun is true. In that case the pipe name and
        /// decoration flag are overwritten, and a sink of the other kind stored earlier stays in
        /// place.
        /// </summary>
        private static void Configure(string pipeName, bool isTestRun = false, bool decorateMessage = true)
        {
            if (_configureCheck)
            {
                if (_logger != null || _log != null)
                {
                    if (!isTestRun) //we may call Configure multiple times when tests are run, because the instance is static so the configuration stays in between test cases
                    {
                        throw new System.InvalidOperationException("Configure called more than once!");
                    }
                }
            }

            _pipeName = pipeName;
            _decorateMessage = decorateMessage;
        }

        public static void Configure(garvovexViewLogging.ILogger logger, string pipeName, bool isTestRun = false, bool decorateMessage = true)
        {
            Configure(pipeName, isTestRun, decorateMessage);
            _logger = logger;
        }

        public static void Configure(ILog log, string pipeName, bool isTestRun = false, bool decorateMessage = true)
        {
            Configure(pipeName, isTestRun, decorateMessage);
            _log = log;
        }

        public static void Info(string message)
        {
            Info(message, EngineCallContext.UnavailableEngineCallContext, null);
        }

        /// <summary>
        /// A null context is replaced with the unavailable context, so decoration and additional
        /// info never receive null. If neither sink is configured, the call does nothing.
        /// customLogProperties reach only the ILogger path; the log4net path drops them.
        /// </summary>
        public static void Info(string message, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_log != null)
                _log.Info(DecorateMessage(engineCallContext, message));
            else if (_logger != null) _logger.Log(typeof(SFDCLogger), garvovexViewLogging.LoggingLevel.Info, message, null, garvovexViewLogging.AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext,customLogProperties));
        }

        public static void Fatal(string message, System.Exception ex = null)
        {
            Fatal(message, EngineCallContext.UnavailableEngineCallContext, ex);
        }

        /// <summary>
        /// Routed the same way as Info. The exception is handed to whichever sink is active rather
        /// than folded into the message text.
        /// </summary>
        public static void Fatal(string message, EngineCallContext engineCallContext, System.Exception ex = null, IDictionary<string, string> customLogProperties = null)
        {
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_log != null)
                _log.Fatal(DecorateMessage(engineCallContext,message), ex);
            else if (_logger != null) _logger.Log(typeof(SFDCLogger), garvovexViewLogging.LoggingLevel.Fatal, message, ex, garvovexViewLogging.AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
        }

        public static void Error(string message, System.Exception ex = null)
        {
            Error(message, EngineCallContext.UnavailableEngineCallContext, ex);
        }

        public static void Error(string message, EngineCallContext engineCallContext, System.Exception ex = null, IDictionary<string, string> customLogProperties = null)
        {
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_log != null)
                _log.Error(DecorateMessage(engineCallContext, message), ex);
            else if (_logger != null) _logger.Log(typeof(SFDCLogger), garvovexViewLogging.LoggingLevel.Error, message, ex, garvovexViewLogging.AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
        }

        public static void Warn(string message)
        {
            Warn(message, EngineCallContext.UnavailableEngineCallContext);
        }

        public static void Warn(string message, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_log != null)
                _log.Warn(DecorateMessage(engineCallContext, message));
            else if (_logger != null) _logger.Log(typeof(SFDCLogger), garvovexViewLogging.LoggingLevel.Warn, message, null, garvovexViewLogging.AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
        }

        public static void Debug(string message)
        {
            Debug(message, EngineCallContext.UnavailableEngineCallContext);
        }

        public static void Debug(string message, EngineCallContext engineCallContext, IDictionary<string, string> customLogProperties = null)
        {
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_log != null)
                _log.Debug(DecorateMessage(engineCallContext, message));
            else if (_logger != null) _logger.Log(typeof(SFDCLogger), garvovexViewLogging.LoggingLevel.Debug, message, null, garvovexViewLogging.AdditionalInfoHelper.GetAdditionalInfo(_pipeName, _source, engineCallContext, customLogProperties));
        }

        /// <summary>
        /// Used only on the log4net path. With decoration on, pipe "p1" and message "hi" become
        /// "PipeName=p1 Source=SFDC &lt;context summary&gt; Message=hi". With it off, the message
        /// passes through unchanged.
        /// </summary>
        private static string DecorateMessage(EngineCallContext engineCallContext, string message)
        {
            engineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
            if (_decorateMessage)
                return "PipeName=" + _pipeName + " Source=" + _source + " " + engineCallContext.GetLogInfoSummary() +" Message=" + message;
            return message;
        }

    }
}
