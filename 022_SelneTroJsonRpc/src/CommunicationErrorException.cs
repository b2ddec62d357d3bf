/*
 * Exception type for communication failures, with parameterless, message, and
 * message-plus-inner-exception constructors that pass straight to Exception.
 */
using System;

namespace SelneTro.JsonRpc
{
    /// <summary>
    /// Marked serializable so instances can cross serialization boundaries such as remoting or
    /// binary formatting.
    /// </summary>
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class CommunicationErrorException : Exception
    {
        public CommunicationErrorException()
        {
        }

        public CommunicationErrorException(string message)
            : base(message)
        {
        }

        public CommunicationErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
