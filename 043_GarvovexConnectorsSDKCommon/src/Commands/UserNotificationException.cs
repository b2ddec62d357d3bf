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
}
