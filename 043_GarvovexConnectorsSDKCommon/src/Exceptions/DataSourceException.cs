using System;

namespace Garvovex.Connectors.SDK.Common.Exceptions
{
    /// <summary>The source failed (connect, catalog or read); the message tells the user why.</summary>
    [Serializable]
    public class DataSourceException : Exception
    {
        public DataSourceException(string message) : base(message)
        {
        }

        public DataSourceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>An error that carries secondary text, which a connection test returns apart from the message.</summary>
    public interface IDetailMessage
    {
        string DetailMessage { get; }
    }
}
