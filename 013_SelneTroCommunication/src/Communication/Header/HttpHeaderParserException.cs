/*
 * Exception for header parsing failures; HttpHeaders throws it when a Date header value cannot be
 * parsed.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class HttpHeaderParserException : Exception
    {
        public HttpHeaderParserException()
        {
        }

        public HttpHeaderParserException(string message)
            : base(message)
        {
        }

        public HttpHeaderParserException(string message, Exception exception)
            : base(message, exception)
        {
        }

        /// <summary>
        /// Restores the exception from serialized data, which the Serializable attribute requires
        /// for exception types.
        /// </summary>
        protected HttpHeaderParserException(SerializationInfo info, StreamingContext streamingContext)
            : base(info, streamingContext)
        {
        }
    }
}
