using System;

namespace Garvovex.Connectors.SDK.Common.Exceptions
{
    public enum InvalidConnectAndSelectReason
    {
        InvalidConnectionString,
        InvalidCredentials,
        InvalidQuery,
        QueryInvalid,
        BadQuery,
        /// <summary>The query's filter (its WHERE clause) is wrong.</summary>
        IncorrectFilter,
    }

    /// <summary>The connection or the query cannot be used as given; the reason says which part is wrong.</summary>
    [Serializable]
    public class InvalidConnectAndSelectException : Exception
    {
        public InvalidConnectAndSelectException(string message, InvalidConnectAndSelectReason reason, Exception innerException = null) : base(message, innerException)
        {
            Reason = reason;
        }

        public InvalidConnectAndSelectReason Reason { get; private set; }

        /// <summary>The error with its own message, and itself as the inner exception.</summary>
        public static InvalidConnectAndSelectException Wrap(Exception exception, InvalidConnectAndSelectReason reason)
        {
            return new InvalidConnectAndSelectException(exception.Message, reason, exception);
        }
    }
}
