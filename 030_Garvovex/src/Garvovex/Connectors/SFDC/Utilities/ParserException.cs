/*
 * Exception thrown by CsvReader for malformed CSV, such as an unclosed quoted column or an
 * unexpected character after a column; NotSupportedInput is a settable flag none of these
 * constructors set.
 */
namespace Garvovex.Connectors.SFDC.Utilities
{
    using System;
    using System.Runtime.Serialization;

    public class ParserException : ApplicationException
    {
        public bool NotSupportedInput { get; set; }

        public ParserException()
        {
        }

        public ParserException(string message)
            : base(message)
        {
        }

        public ParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ParserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
