/*
 * Disposable wrapper mirroring the .NET WebSocket API. It reports state, receives into a byte
 * segment, closes with a status and description, and sends a segment with message type and
 * end-of-message flag; each call takes a cancellation token.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    public interface IWebSocketWrapper : IDisposable
    {
        WebSocketState State { get; }
        Task<WebSocketReceiveResult> ReceiveAsync(ArraySegment<byte> buffer, CancellationToken cancellationToken);
        Task CloseAsync(WebSocketCloseStatus closeStatus, string statusDescription, CancellationToken cancellationToken);
        Task SendAsync(ArraySegment<byte> buffer, WebSocketMessageType messageType, bool endOfMessage,
            CancellationToken cancellationToken);
    }
}
