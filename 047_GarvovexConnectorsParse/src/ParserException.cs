using System;

namespace Garvovex.Connectors.Parse
{
    /// <summary>Data that cannot be parsed, or a read past its limit.</summary>
    public class ParserException : Exception
    {
        public ParserException(string message) : base(message)
        {
        }

        public ParserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
