/*
 * Wraps a listener WebSocket context behind IHttpListenerWebSocketContextWrapper, passing headers
 * through and handing out the socket as an IWebSocketWrapper.
 */
using System.Collections.Specialized;
using System.Net.WebSockets;
using System.Security.Principal;

namespace SelneTro.Common.Communication.Server
{
    public class HttpListenerWebSocketContextWrapper : IHttpListenerWebSocketContextWrapper
    {
        private readonly HttpListenerWebSocketContext _httpListenerWebSocketContext;

        public HttpListenerWebSocketContextWrapper(HttpListenerWebSocketContext httpListenerWebSocketContext)
        {
            _httpListenerWebSocketContext = httpListenerWebSocketContext;
        }

        public NameValueCollection Headers => _httpListenerWebSocketContext.Headers;

        /// <summary>
        /// Builds a new wrapper on every read, so each caller gets its own object over the same
        /// underlying socket.
        /// </summary>
        public IWebSocketWrapper WebSocket => new WebSocketWrapper(_httpListenerWebSocketContext.WebSocket);
    }
}
