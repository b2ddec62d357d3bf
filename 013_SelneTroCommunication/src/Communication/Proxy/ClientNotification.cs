/*
 * Builds a notification message whose parameters carry a severity, a UTC creation timestamp and
 * optional text. The getters read back the text and the severity, and the severity falls back to
 * Fatal both as the constructor default and when the stored value cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelneTro.Communication.Communication.Proxy
{
    [DataContract(Name = "notification")]
    public class ClientNotification : ClientMessage
    {
        private const string SEVERITY_KEY = "severity";
        private const string MESSAGE_KEY = "message";

        public ClientNotification(ClientMessageMethod method, string message = "", ClientNotificationSeverity severity = ClientNotificationSeverity.Fatal)
            : base(method)
        {
            // The timestamp is taken when the object is constructed; no getter exposes it.
            Params = new Dictionary<string, object>
            {
                { SEVERITY_KEY, severity },
                { "timestamp", DateTime.UtcNow }
            };

            // A blank message is left out, so Message returns null instead of an empty string.
            if (!string.IsNullOrWhiteSpace(message))
            {
                Params.Add(new KeyValuePair<string, object>(MESSAGE_KEY, message));
            }
        }

        public string Message
        {
            get
            {
                if (!Params.TryGetValue(MESSAGE_KEY, out var messageObject))
                {
                    return null;
                }

                return messageObject.ToString();
            }
        }

        public ClientNotificationSeverity NotificationSeverity
        {
            get
            {
                // Parsing ignores case, so either the enum value itself or its name in any casing,
                // such as "warning", is accepted.
                if (Params.TryGetValue(SEVERITY_KEY, out var severityObject) && Enum.TryParse(severityObject.ToString(), true, out ClientNotificationSeverity severityValue))
                {
                    return severityValue;
                }

                return ClientNotificationSeverity.Fatal;
            }
        }
    }
}
