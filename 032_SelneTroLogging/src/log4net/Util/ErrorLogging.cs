using System;

namespace SelneTro.Logging.log4net.Util
{
    /// <summary>
    /// Systemwide error logging exposing ERROR and FATAL types.
    /// Wraps the use of log4net ILog type.
    /// </summary>
    public static class ErrorLogging
    {
        /// <summary>
        /// Created lazily on first use. Concurrent first calls may each fetch the logger, but
        /// LogManager returns the same named logger.
        /// </summary>
        private static global::log4net.ILog _logger;

        /// <summary>
        /// Get the error logger, initialize if necessary.
        /// </summary>
        private static global::log4net.ILog Logger
        {
            get
            {
                if (_logger == null)
                {
                    // Failures go to a separate named logger, so they can be routed to their own
                    // appender in the log4net configuration.
                    _logger = global::log4net.LogManager.GetLogger("QSLoggingDllErrorLogger");
                }

                return _logger;
            }
        }

        /// <summary>
        /// Error logger method for logging a common error messsage.
        /// The error is logged automatically without the stack trace.
        /// </summary>
        /// <param name="errMsg">Error message</param>
        public static void LogError(string errMsg)
        {
            // All four methods use the same lazily created logger.
            ErrorLogging.Logger?.Error(errMsg);
        }

        /// <summary>
        /// Error logger method for logging exception including a comment.
        /// </summary>
        /// <param name="errMsg">Error message</param>
        /// <param name="ex">Exception</param>
        public static void LogError(string errMsg, Exception ex)
        {
            ErrorLogging.Logger?.Error(errMsg, ex);
        }

        /// <summary>
        /// Error logger method for logging a common fatal error messsage.
        /// The error is logged automatically without the stack trace.
        /// </summary>
        /// <param name="errMsg">Error message</param>
        public static void LogFatal(string errMsg)
        {
            ErrorLogging.Logger?.Fatal(errMsg);
        }

        /// <summary>
        /// Error logger method for logging fatal exception including a comment.
        /// </summary>
        /// <param name="errMsg">Error message</param>
        /// <param name="ex">Exception</param>
        public static void LogFatal(string errMsg, Exception ex)
        {
            ErrorLogging.Logger?.Fatal(errMsg, ex);
        }
    }
}
