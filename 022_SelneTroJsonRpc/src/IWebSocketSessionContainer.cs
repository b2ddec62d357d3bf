using System;
using System.Threading;
using System.Threading.Tasks;

namespace SelneTro.JsonRpc
{
    /// <summary>
    /// Holds the WebSocket session of one connection.
    /// </summary>
    public interface IWebSocketSessionContainer
    {
        bool IsConnected { get; }
        /// <summary>
        /// The outcome comes back as a result value. Incoming messages and errors arrive through
        /// the callbacks.
        /// </summary>
        Task<WebSocketConnectionResults> OpenAsync(Action<string> onMessage, Action<Exception> onError, CancellationToken cancellationToken);
        /// <summary>
        /// onError may be left out.
        /// </summary>
        void SendMessage(string message, Action<Exception> onError = null);
        void Close();
    }
}
