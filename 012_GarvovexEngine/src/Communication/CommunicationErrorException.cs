/*
 * Exception type for communication failures; each constructor forwards its arguments unchanged to
 * Exception.
 */
using System;

namespace Garvovex.Engine.Communication
{
    public class CommunicationErrorException : Exception
    {
        public CommunicationErrorException() : base() { }
        public CommunicationErrorException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing failure as InnerException.
        /// </summary>
        public CommunicationErrorException(string message, Exception innerException) : base(message, innerException) { }
    }
}
