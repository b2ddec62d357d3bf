/*
 * Sends and receives text messages over one server WebSocket connection. Outgoing strings are
 * queued with their callbacks. The SendAsync call that finds no drain running sends them in order
 * until the queue empties, so this object never has two sends in flight. ReceiveAsync reads in its
 * own loop, rebuilding fragmented text messages and reporting closure. It then disposes its socket
 * wrapper and closes the HTTP response.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Communication.Server
{
    public class WebSocketContextFacade : IWebSocketContextFacade
    {
        private readonly IHttpListenerContextWrapper _httpListenerContext;
        private readonly IHttpListenerWebSocketContextWrapper _webSocketContext;
        /// <summary>
        /// True while some call is draining the queue; it is read and written only inside lock
        /// (_writeQueue).
        /// </summary>
        private bool _isWriting;
        private readonly ConcurrentQueue<QueuedMessage> _writeQueue = new ConcurrentQueue<QueuedMessage>();

        public WebSocketContextFacade(IHttpListenerContextWrapper httpListenerContext, IHttpListenerWebSocketContextWrapper webSocketContext)
        {
            _httpListenerContext = httpListenerContext;
            _webSocketContext = webSocketContext;
        }

        public NameValueCollection Headers => _webSocketContext?.Headers;

        public async Task SendAsync(string message, Action onComplete = null, Action<Exception> onError = null)
        {
            // Enqueueing and checking the flag happen under one lock, so a message is either
            // picked up by the running drain or starts a new one.
            lock (_writeQueue)
            {
                _writeQueue.Enqueue(new QueuedMessage(message, onComplete, onError));
                if (_isWriting)
                {
                    // Another call is already draining and will send this message; this task
                    // completes first, so only the callbacks report the result.
                    return;
                }

                _isWriting = true;
            }

            await DequeueAndSendAsync();
        }

        public async Task ReceiveAsync(Action<string> onMessage, Action<string> onClose, Action<Exception> onError = null)
        {
            IWebSocketWrapper webSocket = null;
            try
            {
                webSocket = _webSocketContext.WebSocket;

                var message = new StringBuilder();
                // Each pass reads one fragment of up to 512 bytes; for example, a 1200-byte text
                // message needs at least three reads (512, 512, 176) before EndOfMessage is set.
                while (webSocket.State == WebSocketState.Open)
                {
                    var buffer = new byte[512];
                    var receiveResult = await webSocket.ReceiveAsync(
                        new ArraySegment<byte>(buffer), CancellationToken.None);

                    if (receiveResult.MessageType == WebSocketMessageType.Close)
                    {
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "",
                            CancellationToken.None);
                        // After answering the close, the state is no longer Open, so continuing
                        // ends the loop.
                        continue;
                    }

                    if (receiveResult.MessageType == WebSocketMessageType.Text)
                    {
                        message.Append(Encoding.UTF8.GetString(buffer, 0, receiveResult.Count));

                        if(receiveResult.EndOfMessage)
                        {
                            onMessage.Invoke(message.ToString());
                            message.Clear();
                        }
                        continue;
                    }

                    // Binary messages are reported, but reading goes on.
                    onError?.Invoke(new NotSupportedException($"Websocket message type not supported {receiveResult.MessageType}"));
                }

                if (webSocket.State == WebSocketState.Closed)
                    onClose.Invoke("Normal closure");

                if (webSocket.State == WebSocketState.Aborted)
                    onClose.Invoke("Abrupt closure");
            }
            catch (Exception e)
            {
                // Any failure, including a null context, goes to onError, and onClose is then not
                // called.
                onError?.SafeInvoke(e);
            }
            finally
            {
                webSocket?.SafeDispose();
                _httpListenerContext?.Response?.Close();
            }
        }

        private async Task DequeueAndSendAsync()
        {

            while (true)
            {
                QueuedMessage nextMessage;
                lock (_writeQueue)
                {
                    // Clearing the flag under the same lock as the empty check lets the next
                    // SendAsync start a fresh drain.
                    if (!_writeQueue.TryDequeue(out nextMessage))
                    {
                        _isWriting = false;
                        nextMessage = null;
                    }
                }

                if (nextMessage is null)
                {
                    return;
                }

                IWebSocketWrapper webSocket = null;
                try
                {
                    webSocket = _webSocketContext.WebSocket;

                    var bytes = nextMessage.Message.ToUTF8Bytes();
                    await webSocket.SendAsync(new ArraySegment<byte>(bytes, 0, bytes.Length),
                        WebSocketMessageType.Text, true, CancellationToken.None);
                    // OnComplete runs inside the try, so an exception it throws is passed to the
                    // same message's OnError.
                    nextMessage.OnComplete?.Invoke();
                }
                catch (Exception e)
                {
                    nextMessage.OnError?.SafeInvoke(e);
                }

                // Draining stops once the socket is no longer open, returning with _isWriting
                // still set and any remaining messages left queued.
                if (webSocket == null || webSocket.State != WebSocketState.Open)
                {
                    return;
                }
            }

        }

        private class QueuedMessage
        {
            public string Message { get; }
            public Action OnComplete { get; }
            public Action<Exception> OnError { get; }

            public QueuedMessage(string message, Action onComplete, Action<Exception> onError)
            {
                Message = message;
                OnComplete = onComplete;
                OnError = onError;
            }
        }
    }

}
