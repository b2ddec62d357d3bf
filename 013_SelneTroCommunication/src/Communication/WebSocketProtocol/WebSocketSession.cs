/*
 * Wraps one websocket as a session that serializes outgoing frames and turns incoming frames into
 * events. Sends go into a queue drained one frame at a time: the caller that finds no drain
 * running starts one, and each completed send dequeues the next, so frames never interleave.
 * Reading starts when a subscription is made. A read runs through fragments until a whole text
 * message or a pong arrives, then raises its event, and a private read-ended event restarts
 * reading, so reading loops continuously. A read error stops the loop. _locker guards the reading
 * flag, while the queue object is the lock for the writing flag.
 */
using System;
using SelneTro.ExtendedFramework;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Autofac;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Log;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public sealed class WebSocketSession : IServerWebSocketSession
    {
        public event EventHandler<string> MessageFinished;
        public event EventHandler<Exception> WebSocketReadError;
        public event EventHandler<string> PongReceived;
        private event EventHandler SocketReadEnded;

        private readonly ILifetimeScope _sessionScope;
        private readonly IWebSocket _webSocket;
        private readonly DisposeLock _disposeLock = new DisposeLock();
        private readonly object _locker = new object();
        /// <summary>
        /// Each entry holds the frame, its completion callback and its error callback, either of
        /// which may be null.
        /// </summary>
        private readonly ConcurrentQueue<Tuple<Frame, System.Action, System.Action<Exception>>> _writeQueue = new ConcurrentQueue<Tuple<Frame, System.Action, System.Action<Exception>>>();
        private readonly ICommLog _systemLog;
        /// <summary>
        /// _isReading is only changed under _locker; _isWriting only under a lock on _writeQueue.
        /// </summary>
        private bool _isReading;
        private bool _isWriting;

        public IHttpRequestHeaders RequestHeaders { get; private set; }
        /// <summary>
        /// The declaring type is found once by reflection and used as the logger's source.
        /// </summary>
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        public WebSocketSession(ILifetimeScope sessionScope, IWebSocket webSocket, IHttpRequestHeaders requestHeaders, ICommLogManager commLogManager)
        {
            if (sessionScope == null)
                throw new ArgumentNullException(nameof(sessionScope));
            if (commLogManager == null)
                throw new ArgumentNullException(nameof(commLogManager));
            if (webSocket == null)
                throw new ArgumentNullException(nameof(webSocket));
            _sessionScope = sessionScope;
            _webSocket = webSocket;
            // Request headers are not checked and may be null, as they are for client-side
            // sessions.
            RequestHeaders = requestHeaders;
            _systemLog = commLogManager.GetLogger(CommLogFacility.System, _declaringType);
        }
        
        public void Dispose()
        {
            // When the dispose lock already reports disposed, the scope is left alone.
            if (_disposeLock.Disposed)
                return;
            _sessionScope.Dispose();
        }

        public void SendAsync(string msg, System.Action onComplete = null, System.Action<Exception> onError = null)
        {
            // The text is encoded as UTF-8 into one final Text frame that carries the socket's
            // client flag.
            SendAsync(new Frame(WebSocketOpcode.Text, _webSocket.IsClient, Encoding.UTF8.GetBytes(msg), null), onComplete, onError);
        }

        public void SendAsync(Frame frame, System.Action onComplete = null, System.Action<Exception> onError = null)
        {
            // Enqueueing and testing _isWriting under one lock let exactly one caller start
            // draining. Example: if A and B send at once, A sets the flag and drains, and B's
            // frame is sent after A's completes.
            lock (_writeQueue)
            {
                _writeQueue.Enqueue(new Tuple<Frame, System.Action, System.Action<Exception>>(frame, onComplete, onError));
                if (_isWriting)
                    return;
                _isWriting = true;
            }
            DequeueAsync();
        }

        private void DequeueAsync()
        {
            Tuple<Frame, System.Action, System.Action<Exception>> next;
            lock (_writeQueue)
            {
                // The flag is cleared under the same lock used for enqueueing, so a frame added
                // concurrently is either taken here or finds the flag false and starts its own
                // drain.
                if (!_writeQueue.TryDequeue(out next))
                {
                    _isWriting = false;
                    next = null;
                }
            }
            if (next != null)
            {
                // The next frame is dequeued only from the completion callback; the error path
                // calls only the caller's error callback.
                WebSocketSend(next.Item1, () =>
                {
                    next.Item2?.Invoke();
                    DequeueAsync();
                }, next.Item3);
            }
        }

        private void WebSocketSend(Frame frame, System.Action onComplete, System.Action<Exception> onError)
        {
            // A missing error callback is replaced by one that logs the exception.
            DefaultOnError(ref onError);
            _webSocket.Send(frame, () =>
            {
                _systemLog.DebugFormat("Message {0} was sent", frame.PayloadString);
                onComplete();
            }, onError);
        }

        /// <summary>
        /// Each call adds another handler to MessageFinished and WebSocketReadError, so repeated
        /// calls stack handlers, while the restart handler is attached only once.
        /// </summary>
        public void SetupSubscription(Action<string> onMessage, Action<Exception> onError = null)
        {
            DefaultOnError(ref onError);
            DefaultSocketReadEnded();
            DefaultWebSocketReadError(onError);
            MessageFinished += (sender, message) => onMessage(message);
            TryStartReadAsync();
        }

        public void SetupPongSubscription(Action<string> onMessage, Action<Exception> onError = null)
        {
            DefaultOnError(ref onError);
            DefaultSocketReadEnded();
            DefaultWebSocketReadError(onError);
            PongReceived += (sender, message) => onMessage(message);
            TryStartReadAsync();
        }

        private void TryStartReadAsync()
        {
            lock (_locker)
            {
                if (_isReading)
                    return;
                _isReading = true;
            }
            ReadAsync();
        }

        private void DefaultOnError(ref System.Action<Exception> onError)
        {
            // onError is passed by ref so the caller's own variable receives the logging fallback.
            onError = onError ?? (ex =>
            {
                _systemLog.Error("Error when sending on websocket session", ex);
            });
        }

        private void DefaultSocketReadEnded()
        {
            // At most one restart handler is ever attached, so each finished read starts one new
            // read, not several.
            if (SocketReadEnded != null)
                return;
            SocketReadEnded += (sender, args) => TryStartReadAsync();
        }

        private void DefaultWebSocketReadError(System.Action<Exception> onError)
        {
            WebSocketReadError += (sender, ex) =>
            {
                // An ObjectDisposedException after disposal is logged at debug level instead of
                // being passed to onError.
                if (ex is ObjectDisposedException && _disposeLock.PeekDisposed)
                    _systemLog.Debug("The stream that was listened to was disposed as was expected", ex);
                else
                    onError(ex);
            };
        }

        /// <summary>
        /// message stays null until a non-final Text frame begins a fragmented message. Example:
        /// Text(fin false, "he"), then Continue(fin false, "ll"), then Continue(fin true, "o")
        /// raises "hello". This method does not set _isReading; TryStartReadAsync is the guarded
        /// entry.
        /// </summary>
        public void ReadAsync()
        {
            List<byte> message = null;
            System.Action readFrameIntoList = null;
            readFrameIntoList = () =>
            {
                _webSocket.Read(frame =>
                {
                    switch (frame.Opcode)
                    {
                        case WebSocketOpcode.Continue:
                            // A continuation with no message in progress is a protocol error, so
                            // the socket is closed and the read ends.
                            if (message == null)
                            {
                                _webSocket.SendClose(WebSocketCloseCode.ProtocolError);
                                RaiseWebSocketReadError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnexpectedContinueFrame));
                            }
                            else
                            {
                                message.AddRange(frame.Payload);
                                if (frame.Fin)
                                    RaiseMessageFinished(Encoding.UTF8.GetString(message.ToArray()));
                                else
                                    readFrameIntoList();
                            }
                            break;
                        case WebSocketOpcode.Text:
                            // A new Text frame while a fragmented message is still open is also a
                            // protocol error.
                            if (message != null)
                            {
                                _webSocket.SendClose(WebSocketCloseCode.ProtocolError);
                                RaiseWebSocketReadError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnexpectedTextFrame));
                            }
                            else if (frame.Fin)
                                RaiseMessageFinished(frame.PayloadString);
                            else
                            {
                                message = new List<byte>();
                                message.AddRange(frame.Payload);
                                readFrameIntoList();
                            }
                            break;
                        case WebSocketOpcode.Binary:
                            _webSocket.SendClose(WebSocketCloseCode.UnsupportedData);
                            RaiseWebSocketReadError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnsupportedBinaryFrame));
                            break;
                        // A Close frame ends reading with a closed error; no close reply is sent
                        // from here.
                        case WebSocketOpcode.Close:
                            RaiseWebSocketReadError(new GeneralCommunicationException(CommunicationErrorType.WebSocketClosed));
                            break;
                        case WebSocketOpcode.Ping:
                            // Ping frames are skipped and the read continues; no pong is sent from
                            // here.
                            readFrameIntoList();
                            break;
                        case WebSocketOpcode.Pong:
                            // During a fragmented message the reading flag stays true and this
                            // loop keeps reading, so the restart from the read-ended event finds
                            // the flag set and starts nothing. Otherwise the flag is cleared and
                            // the restart begins a new read.
                            RaisePongReceived(frame.Payload == null ? string.Empty : frame.PayloadString, message != null);
                            if (message != null)
                                readFrameIntoList();
                            break;
                        default:
                            _webSocket.SendClose(WebSocketCloseCode.ProtocolError);
                            RaiseWebSocketReadError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnknownOpcode));
                            break;
                    }
                }, RaiseWebSocketReadError);
            };
            readFrameIntoList();
        }

        private void RaiseMessageFinished(string message)
        {
            lock (_locker)
            {
                // The flag is cleared before the events fire so the restart handler can begin the
                // next read.
                _isReading = false;
            }
            MessageFinished?.Invoke(this, message);
            RaiseSocketReadEnded();
        }

        /// <summary>
        /// No read-ended event is raised here, so after an error reading stays stopped until
        /// another subscription call.
        /// </summary>
        private void RaiseWebSocketReadError(Exception exception)
        {
            lock (_locker)
            {
                _isReading = false;
            }
            WebSocketReadError?.Invoke(this, exception);
        }

        private void RaisePongReceived(string message, bool isReading)
        {
            lock (_locker)
            {
                _isReading = isReading;
            }
            PongReceived?.Invoke(this, message);
            RaiseSocketReadEnded();
        }

        private void RaiseSocketReadEnded()
        {
            SocketReadEnded?.Invoke(this, EventArgs.Empty);
        }
    }
}
