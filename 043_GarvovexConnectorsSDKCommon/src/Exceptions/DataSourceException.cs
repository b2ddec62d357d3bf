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

    /// <summary>A connection property holds a value the source cannot take; the message says which.</summary>
    [Serializable]
    public class InvalidConnectionPropertiesException : DataSourceException
    {
        public InvalidConnectionPropertiesException(string message) : base(message)
        {
        }
    }

    /// <summary>An error that carries secondary text, which a connection test returns apart from the message.</summary>
    public interface IDetailMessage
    {
        string DetailMessage { get; }
    }
}
