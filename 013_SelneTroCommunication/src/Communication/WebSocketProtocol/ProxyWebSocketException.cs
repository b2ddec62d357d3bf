/*
 * Signals WebSocket proxy failures, with the standard exception constructors plus one that builds
 * its message from a ClientNotification.
 */
using System;
using SelneTro.Communication.Communication.Proxy;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    [Serializable]
    public class ProxyWebSocketException : Exception
    {
        public ProxyWebSocketException()
        {
        }

        public ProxyWebSocketException(string message) : base(message)
        {
        }

        public ProxyWebSocketException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ProxyWebSocketException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        /// <summary>
        /// For example, a notification with method "Open", severity "Error" and message "x" gives
        /// the message "Open, Error: x".
        /// </summary>
        public ProxyWebSocketException(ClientNotification clientNotification)
          : this(clientNotification.Method + ", " + clientNotification.NotificationSeverity + ": " + clientNotification.Message)
        {
        }
    }
}
