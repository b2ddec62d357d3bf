namespace SelneTro.Communication.Log
{
    using System;

    /// <summary>
    /// Wrapper interface for logging with Garvovex Common Logging Groups (QCL)
    /// </summary>
    public interface ICommLog
    {
        /// <summary>
        /// Returns bool indicating whether the debug option is enabled
        /// </summary>
        /// <returns>debugEnabled</returns>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Write a message to the log
        /// </summary>
        /// <param name="message">Message text</param>
        /// <param name="ex">Exception</param>
        void Debug(string message, Exception ex = null);

        /// <summary>
        /// Writes an informational message to the logfile
        /// </summary>
        /// <param name="message">Message text</param>
        /// <param name="ex">Exception</param>
        void Info(string message, Exception ex = null);

        /// <summary>
        /// Writes a warning to the logfile. Indicates an event which should be taken care of to avoid potential error.
        /// </summary>
        /// <param name="message">Message text</param>
        /// <param name="ex">Exception</param>
        void Warn(string message, Exception ex = null);

        /// <summary>
        /// Writes an error to the logfile. Indicates an event which is an error for sure.
        /// </summary>
        /// <param name="message">Message text</param>
        /// <param name="ex">Exception</param>
        void Error(string message, Exception ex = null);

        /// <summary>
        /// Writes a fatal error message to the logfile. 
        /// Indicates an event which should not have happened. 
        /// Requires immediate attention and might render the service unable to continue.
        /// </summary>
        /// <param name="message">Message text</param>
        /// <param name="ex">Exception</param>
        void Fatal(string message, Exception ex = null);
        
        /// <summary>
        /// Writes a formatted string as error message to the logfile
        /// </summary>
        void ErrorFormat(string format, params object[] args);

        /// <summary>
        /// Writes a formatted string as warning message to the logfile
        /// </summary>
        void WarnFormat(string format, params object[] args);

        /// <summary>
        /// Writes a formatted string as info message to the logfile
        /// </summary>
        void InfoFormat(string format, params object[] args);

        /// <summary>
        /// Writes a formatted string as debug message to the logfile
        /// </summary>
        void DebugFormat(string format, params object[] args);
    }
}
