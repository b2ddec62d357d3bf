/*
 * ODBC data-source exception that carries an optional detail string beside its message, exposed
 * through IDetailMessage so that callers such as a connection test can show it.
 */
using System;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Exceptions;

namespace Garvovex.Connectors.Odbc
{
    [Serializable]
    public class OdbcSourceException : DataSourceException, IDetailMessage
    {
        public OdbcSourceException(string message, string detailMessage = null) : base(message) 
        {
            DetailMessage = detailMessage;
        }

        public OdbcSourceException(string message, string detailMessage, Exception innerException)
            : base(message, innerException)
        {
            DetailMessage = detailMessage;
}

        /// <summary>
        /// Null when no detail is given; set only by the constructors.
        /// </summary>
        public string DetailMessage { get; private set; }
    }
}
