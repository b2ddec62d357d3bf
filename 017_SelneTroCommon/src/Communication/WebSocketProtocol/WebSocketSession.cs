/*
 * Serves one websocket session by sending text messages one at a time and reading whole text
 * messages. SendAsync adds each message to a queue and starts DequeueAsync only when no send is in
 * progress. The completion or error of each send triggers the next dequeue, so at most one frame
 * write is outstanding and messages go out in order. ReadAsync gathers fragmented frames into a
 * single string, and SetupSubscription turns it into a loop that re-arms itself until an error
 * occurs. Dispose releases the session's lifetime scope.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Autofac;
using SelneTro.Common.Communication.Header;
using SelneTro.ExtendedFramework;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
    public sealed class WebSocketSession : IServerWebSocketSession
    {
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private readonly ILifetimeScope _sessionScope;
        private readonly IWebSocket _webSocket;
        private readonly IQSLog _systemLog;
        /// <summary>
        /// Reads and writes of this flag happen under lock(_writeQueue). It is true while a dequeue
        /// chain is active.
        /// </summary>
        private bool _isWriting;
        /// <summary>
        /// Checked in Dispose and in the subscription error path to tell expected disposal errors
        /// from real ones.
        /// </summary>
        private readonly DisposeLock _disposeLock = new DisposeLock();
        private readonly ConcurrentQueue<Tuple<string, Action, Action<Exception>>> _writeQueue = 
            new ConcurrentQueue<Tuple<string, Action, Action<Exception>>>();

        public WebSocketSession(ILifetimeScope sessionScope, IQSLogManager logManager, IWebSocket webSocket,
            IHttpRequestHeaders requestHeaders)
        {
            if (sessionScope == null)
                throw new ArgumentNullException(nameof(sessionScope));
            if (logManager == null)
                throw new ArgumentNullException(nameof(logManager));
            if (webSocket == null)
                throw new ArgumentNullException(nameof(webSocket));

            _sessionScope = sessionScope;
            _webSocket = webSocket;
            RequestHeaders = requestHeaders;
            _systemLog = logManager.GetLogger(Facility.System, _declaringType);
        }

        public void Dispose()
        {
            if (_disposeLock.Disposed)
                return;
            _sessionScope.Dispose();
        }

        /// <summary>
        /// Uses ref so the caller's own variable is replaced when it is null. The default handler
        /// only logs the error.
        /// </summary>
        private void DefaultOnError(ref Action<Exception> onError)
        {
            onError = onError ?? (ex => { _systemLog.Error("Error when sending on websocket session", ex); });
        }

        public void SendAsync(string msg, Action onComplete = null, Action<Exception> onError = null)
        {
            // The enqueue and the flag check share a lock with DequeueAsync's empty check. A
            // message queued just as the queue drains is therefore either picked up by the running
            // chain or starts a new one, and is never stranded.
            lock (_writeQueue)
            {
                _writeQueue.Enqueue(Tuple.Create(msg, onComplete, onError));
                if (_isWriting)
                    return;
                _isWriting = true;
            }
            // Called outside the lock, so the first send starts on the caller's thread.
            DequeueAsync();
        }
        
        private void DequeueAsync()
        {
            Tuple<string, Action, Action<Exception>> next;
            lock (_writeQueue)
            {
                if (!_writeQueue.TryDequeue(out next))
                {
                    // An empty queue clears the flag inside the lock, which ends the chain until
                    // the next SendAsync.
                    _isWriting = false;
                    next = null;
                }
            }
            if (next != null)
            {
                var nextMessage = next.Item1;
                // Both the success and error wrappers call DequeueAsync, so a failed message does
                // not stop the messages queued after it.
                Action onComplete = () =>
                {
                    next.Item2?.Invoke();
                    DequeueAsync();
                };
                Action<Exception> nextOnError = next.Item3;
                DefaultOnError(ref nextOnError);
                Action<Exception> onError = ex =>
                {
                    nextOnError(ex);
                    DequeueAsync();
                };
                WebSocketSend(nextMessage, onComplete, onError);
            }
        }

        private void WebSocketSend(string message, Action onComplete, Action<Exception> onError)
        {
            DefaultOnError(ref onError);
            // The whole message goes out as one UTF-8 text frame, with no fragmentation on the
            // sending side.
            var frame = new Frame(WebSocketOpcode.Text, _webSocket.IsClient, Encoding.UTF8.GetBytes(message), null);
            _webSocket.Send(frame, () =>
            {
                // The full message text is written to the debug log.
                _systemLog.DebugFormat("Message {0} was sent", message);
                onComplete();
            }, onError);
        }

        public void SetupSubscription(Action<string> onMessage, Action<Exception> onError = null)
        {
            DefaultOnError(ref onError);
            // The next read is armed before onMessage runs, so reading continues while the handler
            // processes the current message.
            ReadAsync(message =>
            {
                SetupSubscription(onMessage, onError);
                onMessage(message);
            },
            ex =>
            {
                // An ObjectDisposedException after disposal is expected when the stream closes, so
                // it is logged at debug level and not passed to onError.
                if (ex is ObjectDisposedException && _disposeLock.PeekDisposed)
                    _systemLog.Debug("The stream that was listened to was disposed as was expected", ex);
                else
                    onError(ex);
            });
        }

        /// <summary>
        /// Delivers exactly one complete text message, or one error, per call. A null message list
        /// means no fragmented message is in progress.
        /// </summary>
        public void ReadAsync(Action<string> onMessage, Action<Exception> onError)
        {
            List<byte> message = null;
            // The one-element array lets the lambda refer to itself, so it can read again after a
            // non-final frame or a control frame.
            Action[] readFrameIntoList = new Action[1];

            readFrameIntoList[0] = () =>
            {
                _webSocket.Read(frame =>
                {
                    switch (frame.Opcode)
                    {
                        // Example: Text(Fin=false, "Hel"), then Continue(Fin=false, "lo "), then
                        // Continue(Fin=true, "you") produces "Hello you". A Continue frame with no
                        // fragmented message started is a protocol error.
                        case WebSocketOpcode.Continue:
                            if (message == null)
                            {
                                _webSocket.SendClose(WebSocketCloseCode.ProtocolError);
                                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnexpectedContinueFrame));
                                return;
                            }
                            message.AddRange(frame.Payload);
                            if (frame.Fin)
                                onMessage(Encoding.UTF8.GetString(message.ToArray()));
                            else
                                readFrameIntoList[0]();
                            break;
                        case WebSocketOpcode.Text:
                            // A new Text frame while a fragmented message is still open breaks the
                            // frame sequence. The session sends a close frame and reports the
                            // error.
                            if (message != null)
                            {
                                _webSocket.SendClose(WebSocketCloseCode.ProtocolError);
                                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnexpectedTextFrame));
                                return;
                            }
                            // A single-frame message uses PayloadString directly and skips the
                            // byte list.
                            if (frame.Fin)
                                onMessage(frame.PayloadString);
                            else
                            {
                                message = new List<byte>();
                                message.AddRange(frame.Payload);
                                readFrameIntoList[0]();
                            }
                            break;
                        case WebSocketOpcode.Binary:
                            // Binary messages are rejected: the session closes with
                            // UnsupportedData and reports the error.
                            _webSocket.SendClose(WebSocketCloseCode.UnsupportedData);
                            onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnsupportedBinaryFrame));
                            break;
                        case WebSocketOpcode.Close:
                            // A peer close is reported as a WebSocketClosed error. No close frame
                            // is sent back here.
                            onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketClosed));
                            break;
                        // Ping and pong frames are skipped without a reply, and reading continues.
                        case WebSocketOpcode.Ping:
                        case WebSocketOpcode.Pong:
                            readFrameIntoList[0]();
                            break;
                        default:
                            _webSocket.SendClose(WebSocketCloseCode.ProtocolError);
                            onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnknownOpcode));
                            break;
                    }
                }, onError);
            };
            readFrameIntoList[0]();
        }

        /// <summary>
        /// Not null-checked in the constructor, so it may be null.
        /// </summary>
        public IHttpRequestHeaders RequestHeaders { get; private set; }
    }

    public class WebSocketUpgradeValidatorResult
    {
        public bool Ok { get; set; }
        public int StatusCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
