using System;

namespace SelneTro.Logging
{
    /// <summary>
    /// The plain log calls, one message per level.
    /// </summary>
    public interface IQSBasicLog
    {
        void Debug(object message);
        /// <summary>
        /// Each level has a plain form and one that also carries an exception.
        /// </summary>
        void Debug(object message, Exception exception);

        void Info(object message);
        void Info(object message, Exception exception);

        void Warn(object message);
        void Warn(object message, Exception exception);

        void Error(object message);
        void Error(object message, Exception exception);

        void Fatal(object message);
        void Fatal(object message, Exception exception);
    }
}
