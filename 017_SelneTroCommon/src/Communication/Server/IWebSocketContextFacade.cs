/*
 * Callback-style WebSocket facade. It exposes headers, sends a string with optional completion and
 * error callbacks, and receives with message, close and optional error callbacks.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    public interface IWebSocketContextFacade
    {
        NameValueCollection Headers { get; }
        Task SendAsync(string message, Action onComplete = null, Action<Exception> onError = null);
        Task ReceiveAsync(Action<string> onMessage, Action<string> onClose, Action<Exception> onError = null);
    }
}
