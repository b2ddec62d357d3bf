using System;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.Commands
{
    /// <summary>
    /// An error whose message is shown to the user as it is; the thrower may add a title. The
    /// exception it wraps, if any, stays the inner exception.
    /// </summary>
    public class UserNotificationException : Exception, IUserNotificationInfo
    {
        public UserNotificationException(string message, Exception innerException = null) : base(message, innerException)
        {
        }

        public string Title { get; set; }
    }

    /// <summary>Values of table properties that failed their checks: the property name and the message.</summary>
    public class TablePropertiesValidationException : UserNotificationException
    {
        public TablePropertiesValidationException(DataContracts.NameValuePair[] validationErrors, string message)
            : base(string.IsNullOrEmpty(message) ? string.Join("\n", Array.ConvertAll(validationErrors, e => e.Name + ": " + e.Value)) : message)
        {
        }
    }

    /// <summary>A query the connector cannot parse; details tell where.</summary>
    public class QueryParseException : Exception
    {
        public QueryParseException(string message, string details) : base(message + details)
        {
        }
    }
}
