/*
 * Exception with the fixed message "All bytes read" that wraps the exception passed in.
 */
using System;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.RawResponse
{
    public class StreamRangeException : QwcException
    {
        public StreamRangeException(Exception innerException) : base("All bytes read", innerException)
        {
        }
    }
}
