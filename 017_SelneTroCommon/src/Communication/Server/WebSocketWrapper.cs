/*
 * Forwards each IWebSocketWrapper call straight to the wrapped WebSocket, awaiting its task, and
 * disposes that socket when it is itself disposed.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{

    public class WebSocketWrapper : IWebSocketWrapper, IDisposable
    {
        private readonly WebSocket _webSocket;

        public WebSocketWrapper(WebSocket webSocket)
        {
            _webSocket = webSocket;
        }

        /// <summary>
        /// Read live from the socket, so the value changes as the connection closes or aborts.
        /// </summary>
        public System.Net.WebSockets.WebSocketState State => _webSocket.State;

        public async Task<WebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken)
        {
            return await _webSocket.ReceiveAsync(buffer, cancellationToken);
        }

        public async Task CloseAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken)
        {
            await _webSocket.CloseAsync(closeStatus, statusDescription, cancellationToken);
        }

        public async Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage, CancellationToken cancellationToken)
        {
            await _webSocket.SendAsync(buffer, messageType, endOfMessage, cancellationToken);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// No finalizer is declared, so only Dispose() calls this and the disposing branch always
        /// runs; it releases the wrapped socket, which all wrappers built over that socket share.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _webSocket.Dispose();
            }
        }
    }


}
