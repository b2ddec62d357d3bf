/*
 * Exception type for failures in HTTP header parsing. It offers the usual message, inner-exception
 * and serialization constructors, all passing straight through to Exception with no state of their
 * own.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Communication.Header
{
    [Serializable]
    public class HttpHeaderParserException : Exception
    {
        #region Constructors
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

        protected HttpHeaderParserException(SerializationInfo info, StreamingContext streamingContext)
            : base(info, streamingContext)
        {
        }
        #endregion Constructors
    }
}
