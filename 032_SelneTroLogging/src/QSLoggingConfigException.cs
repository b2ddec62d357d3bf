/*
 * Exception for logging configuration errors with the usual constructor set. The protected
 * serialization constructor, together with [Serializable], lets instances be rebuilt from the base
 * Exception's serialized state.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Logging
{
    [Serializable]
    public class QSLoggingConfigException : Exception
    {
        public QSLoggingConfigException()
        {
        }

        public QSLoggingConfigException(string message)
            : base(message)
        {
            
        }

        public QSLoggingConfigException(string message, Exception exception)
            : base(message, exception)
        {

        }

        protected QSLoggingConfigException(SerializationInfo info, StreamingContext streamingContext)
            : base(info, streamingContext)
        {

        }
     }
}
