using System;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.Exceptions
{
    /// <summary>An error whose title and message are shown to the user as they are.</summary>
    public class UserNotificationException : Exception, IUserNotificationInfo
    {
        public UserNotificationException(string title, string message) : base(message)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }
}
