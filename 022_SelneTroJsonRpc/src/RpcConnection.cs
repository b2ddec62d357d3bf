/*
 * Sends JSON-RPC requests over a WebSocket session container and matches each reply to its caller
 * by request id. SendAsync opens the socket on demand, with a semaphore letting only one open run
 * at a time, and retries failed attempts. Each request's TaskCompletionSource is registered in two
 * maps: id to completion source, and completion source to request. Incoming text goes through
 * OnMessage, which either completes the matching completion source or handles the message as a
 * push. Socket errors are pushed onto a stack that blocks later sends until the next successful
 * open clears it, and they close the connection, faulting every pending request.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelneTro.Communication;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Communication.Communication.Security;
using SelneTro.Communication.Communication.WebSocketProtocol;
using SelneTro.Communication.Ioc;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.JsonRpc
{    
    /// <summary>
    /// JSON-RPC connection class
    /// </summary>
    public class RpcConnection : IRpcConnection, IDisposable
    {
        /// <summary>
        /// Backing fields for the two serializers; each is built on first read, under its own lock,
        /// by the property that returns it.
        /// </summary>
        private JsonSerializer _inboundSerializer;
        private JsonSerializer _outboundSerializer;
        /// <summary>
        /// True only while Close tears down an open socket; a nested Close on the same thread
        /// returns at once, because the Monitor lock would not block it.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Makes Dispose run its cleanup only once.
        /// </summary>
        private bool _disposed;        

        /// <summary>
        /// Kinds of events passed to LogPerformance, which is empty in this class; an internal
        /// override can record them.
        /// </summary>
        internal enum PerformanceType
        {
            SocketConnecting,
            SocketConnected,
            SocketClosed,
            MessageReceived,
            MessageSent
        }

        /// <summary>
        /// Shape of the params object of a push message; HandlePushResponse reads it to build an
        /// error text.
        /// </summary>
        private class ClientMessageParams
        {
            [JsonProperty("severity")]
            public ClientNotificationSeverity Severity { get; set; }

            [JsonProperty("timestamp")]
            public string Timestamp { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }
        }

        /// <summary>
        /// Id passed to LogPerformance for push messages, which belong to no sent request.
        /// </summary>
        private const int UnknownRequest = -2;
        protected ILocation Location { get; }
        protected ISession Session { get; }
        
        /// <summary>
        /// Errors reported through OnWebSocketSessionError since the last successful open; while it
        /// is non-empty SendWithoutRetry refuses to send, and a Failed open throws its contents as
        /// one AggregateException.
        /// </summary>
        private readonly ConcurrentStack<Exception> _webSocketSessionExceptions = new ConcurrentStack<Exception>();
        /// <summary>
        /// Maps each pending completion source to its request; ClearPendingRequests walks its keys
        /// to fault every pending caller.
        /// </summary>
        private readonly ConcurrentDictionary<TaskCompletionSource<Response>, Request> _sentRequests = new ConcurrentDictionary<TaskCompletionSource<Response>, Request>();
        /// <summary>
        /// Maps request id to completion source so OnMessage can find the caller; a reply whose id
        /// is absent here, including after a clear, is treated as a push. A duplicate id keeps the
        /// first entry, since TryAdd does not overwrite.
        /// </summary>
        private readonly ConcurrentDictionary<int, TaskCompletionSource<Response>> _callbacks = new ConcurrentDictionary<int, TaskCompletionSource<Response>>();
        private readonly object _inboundSerializerLock = new object();
        private readonly object _outboundSerializerLock = new object();
        /// <summary>
        /// Cancelled and then disposed by Dispose; its token stops sends, the wait for an open and
        /// the retry delays.
        /// </summary>
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        /// <summary>
        /// Shared by Close and SendWithoutRetry, so registering and sending a request cannot
        /// interleave with a teardown.
        /// </summary>
        private readonly object _closeLock = new object();
        /// <summary>
        /// A SemaphoreSlim rather than lock because it is held across the awaited open; a count of
        /// 1 allows one opener at a time.
        /// </summary>
        private readonly SemaphoreSlim _openLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Open timeout in milliseconds, shared by all connections; 30000 is 30 seconds.
        /// WebSocketSessionContainer reads it through Timeout.
        /// </summary>
        private static int _millisecondsTimeout = 30000;

        /// <summary>
        /// Retries after the first attempt, shared by every connection; with 3, SendAsync makes up
        /// to 4 attempts.
        /// </summary>
        public static int RetryCountLimit { get; set; } = 3;

        public RpcConnection(ILocation location, ISession session)
        {
            Location = location;
            Session = session;
            // Each instance adds a handler to this process-wide static event; Dispose removes it,
            // otherwise the event keeps the instance reachable.
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
        }
        
        public Task SendAsync(Request request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Uses T = Response, the only T that the cast in the generic overload accepts when no
            // continueWith is given.
            return SendAsync<Response>(request);
        }

        public async Task<T> SendAsync<T>(Request request, Func<Response, T> continueWith = null)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            CancellationToken.ThrowIfCancellationRequested();
            var tcs = new TaskCompletionSource<Response>();
            var responseTask = tcs.Task;
            try
            {
                // An exception that escapes the send is moved onto the response task, so it
                // surfaces through the same await as a reply would.
                await SendAsync(request, tcs).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                tcs.SetException(exception);
            }

            if (continueWith == null)
            {
                // Task<Response> is cast straight to Task<T>, which succeeds only when T is
                // Response; any other T throws InvalidCastException here.
                return await ((Task<T>)(object)responseTask).ConfigureAwait(false);
            }

            var response = await responseTask.ConfigureAwait(false);
            CancellationToken.ThrowIfCancellationRequested();
            // The continuation runs on the thread pool under the connection's token, so it does
            // not start if the connection is cancelled first.
            return await Task.Run(() => continueWith(response), CancellationToken).ConfigureAwait(false);
        }

        protected JsonSerializer InboundSerializer
        {
            get
            {
                lock (_inboundSerializerLock)
                {
                    // The lock stops concurrent first reads from building two serializers.
                    return _inboundSerializer ?? (_inboundSerializer = MakeInboundSerializer());
                }
            }
        }

        /// <summary>
        /// Serializer for inbound messages
        /// </summary>
        protected virtual JsonSerializer MakeInboundSerializer()
        {
            // Replace makes deserialization create new objects and collections instead of filling
            // existing ones; null values are skipped.
            return new JsonSerializer
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                NullValueHandling = NullValueHandling.Ignore
            };
        }

        protected JsonSerializer OutboundSerializer
        {
            get
            {
                lock (_outboundSerializerLock)
                {
                    return _outboundSerializer ?? (_outboundSerializer = MakeOutboundSerializer());
                }
            }
        }

        /// <summary>
        /// Serializer for outbound messages
        /// </summary>
        protected virtual JsonSerializer MakeOutboundSerializer()
        {
            // Same settings as inbound; with Ignore, null properties of a request call are left
            // out of the JSON that is sent.
            return new JsonSerializer
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                NullValueHandling = NullValueHandling.Ignore
            };
        }

        /// <summary>
        /// Reading this after Dispose throws ObjectDisposedException, because Dispose disposes the
        /// source.
        /// </summary>
        public CancellationToken CancellationToken => _tokenSource.Token;

        internal virtual void LogPerformance(PerformanceType performanceType, long timestamp, params object[] args)
        {
        }

        private void Log(Func<string> message)
        {
            Log(message());
        }

        /// <summary>
        /// Empty in this class; every diagnostic text passes through here, so an override receives
        /// all send, receive and error logs.
        /// </summary>
        protected virtual void Log(string message)
        {
        }

        /// <summary>
        /// Setting this changes the open timeout for every connection, including ones already
        /// created.
        /// </summary>
        public static int Timeout
        {
            get { return _millisecondsTimeout; }
            set { _millisecondsTimeout = value; }
        }

        private IWebSocketSessionContainer SocketSessionContainer { get; set; }

        /// <summary>
        /// False before the first open and after the container's Close, which drops its socket
        /// session.
        /// </summary>
        private bool IsConnected => SocketSessionContainer != null && SocketSessionContainer.IsConnected;

        private async Task OpenAsync()
        {
            if (!IsConnected)
            {
                LogPerformance(PerformanceType.SocketConnecting, Stopwatch.GetTimestamp());
            }
            // A new container is fetched on each open, replacing and closing any earlier one.
            var previousContainer = SocketSessionContainer;
            SocketSessionContainer = Location.GetWebSocketSessionContainer(Session);
            if (previousContainer != null && !ReferenceEquals(previousContainer, SocketSessionContainer))
            {
                previousContainer.Close();
            }
            // The container's callbacks route every incoming message to OnMessage and every socket
            // error to OnWebSocketSessionError.
            var result = await SocketSessionContainer.OpenAsync(OnMessage, OnWebSocketSessionError, CancellationToken).ConfigureAwait(false);
            switch (result)
            {
                case WebSocketConnectionResults.Connected:
                    LogPerformance(PerformanceType.SocketConnected, Stopwatch.GetTimestamp());
                    Log($"WEBSOCKET IS CONNECTED {GetHashCode()}");
                    // A successful open clears the recorded errors, which would otherwise keep
                    // SendWithoutRetry from sending.
                    _webSocketSessionExceptions.Clear();
                    break;
                case WebSocketConnectionResults.Failed:
                    // Before Failed is returned, the container's error callback has already pushed
                    // the cause through OnWebSocketSessionError, so this AggregateException
                    // carries it.
                    throw new AggregateException(_webSocketSessionExceptions);
                case WebSocketConnectionResults.Cancelled:
                    // Pending requests are faulted first; the throw then comes from the
                    // connection's token, which is also the token the container's timer watched.
                    Close(new OperationCanceledException("RpcConnection \"Open\" cancelled."));
                    CancellationToken.ThrowIfCancellationRequested();
                    break;
                default:
                    // Any other result, including TimedOut, faults pending requests with a
                    // TimeoutException and throws it to the send loop, which may retry.
                    var timeoutException = new TimeoutException("RpcConnection \"Open\" timed out.");
                    Close(timeoutException);
                    throw timeoutException;
            }
        }

        public event EventHandler ConnectionClosingEvent;
        private void OnConnectionClosing()
        {
            // Raised with null as the event args.
            ConnectionClosingEvent?.Invoke(this, null);
        }

        private void Close(Exception e)
        {
            // Read outside the lock, so a re-entrant call during teardown returns without taking
            // the lock again.
            if (_closing)
            {
                return;
            }
            lock (_closeLock)
            {
                // When no socket is open, only the pending requests are failed.
                if (!IsConnected)
                {
                    ClearPendingRequests(e);
                    return;
                }
                // The flag spans the whole teardown, so an error raised by closing handlers or by
                // the container close does not start a second close.
                _closing = true;
                ClearPendingRequests(e);
                OnConnectionClosing();
                // Drops the socket session; after this IsConnected is false and the next send
                // reopens.
                SocketSessionContainer.Close();
                _closing = false;
            }
        }

        private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs eventArgs)
        {
            // Marks every unobserved task exception in the process as observed so it does not
            // escalate, and logs only the type of each inner exception.
            eventArgs.SetObserved();
            eventArgs.Exception.Handle(ex =>
            {
                Log(() => string.Format(CultureInfo.InvariantCulture, "Exception type: {0}", ex.GetType()));
                return true;
            });
        }
        
        internal async Task SendAsync(Request request, TaskCompletionSource<Response> tcs)
        {
            CancellationToken.ThrowIfCancellationRequested();

            Exception connectionException = null;
            // i runs from 0 to RetryCountLimit inclusive, so the default limit of 3 gives 4
            // attempts; each failed attempt is followed by a 50 ms delay that also stops on
            // cancellation.
            for (var i = 0; i <= RetryCountLimit; i++)
            {
                if (i != 0)
                {
                    Log($"SEND: --- Attempt {i}");
                }
                
                try
                {
                    await EnsureConnectionIsOpen().ConfigureAwait(false);
                    // SendWithoutRetry reports a closed socket by faulting tcs instead of
                    // throwing, so in that case the loop returns without another attempt; only
                    // exceptions thrown while opening or sending lead to a retry.
                    SendWithoutRetry(request, tcs);
                    return;
                }
                catch (Exception exception)
                {
                    connectionException = exception;
                }
                Log($"### Failed attempt {i + 1} ### {GetHashCode()}");
                Log($"### Failure message: {connectionException.Message}");
                Log($"### Failure stack: {connectionException.StackTrace}");
                await Task.Delay(50, CancellationToken).ConfigureAwait(false);
            }

            if (connectionException != null)
            {
                var aggregateException = connectionException as AggregateException;
                // For an AggregateException, the distinct messages of its flattened inner
                // exceptions are joined one per indented line; two inner failures with the same
                // message give a single line.
                var message = aggregateException == null
                    ? connectionException.Message
                    : string.Join(Environment.NewLine + "  ",
                        aggregateException.Flatten().InnerExceptions.Select(e => e.Message).Distinct());
                var exception = new CommunicationErrorException($"Connection failed after {RetryCountLimit + 1} attempts. Error message:{Environment.NewLine}  {message}", connectionException);
                // TrySetException, because the completion source may already be faulted; the error
                // is then recorded and the connection closed through OnWebSocketSessionError,
                // which fails the other pending requests too.
                tcs.TrySetException(exception);
                OnWebSocketSessionError(exception);
            }
        }

        internal void SendWithoutRetry(Request request, TaskCompletionSource<Response> tcs)
        {
            var requestId = request.Id;
            // Serialized once in compact form for the wire, then again with indentation only for
            // the log.
            var message = Serialize(request);
            Log(string.Format(CultureInfo.InvariantCulture, "SEND: --- {2} [{0}]{3}{1}", requestId, Serialize(request, Formatting.Indented), GetHashCode(), Environment.NewLine));
            
            LogPerformance(PerformanceType.MessageSent, Stopwatch.GetTimestamp(), requestId, message.Length, message);
            
            lock (_closeLock)
            {
                // Tested under _closeLock so Close cannot run between this check and the
                // registration; any recorded socket error blocks sending until a successful open
                // clears it.
                if (IsConnected && !_webSocketSessionExceptions.Any())
                {
                    // Both maps are filled before SendMessage, so a reply that arrives at once
                    // finds its caller.
                    _callbacks.TryAdd(requestId, tcs);
                    _sentRequests.TryAdd(tcs, request);
                    // The send is not awaited; a failure arrives later through this callback,
                    // which removes the id and faults the caller.
                    SocketSessionContainer.SendMessage(message, exception =>
                    {
                        TaskCompletionSource<Response> dummy;
                        _callbacks.TryRemove(requestId, out dummy);
                        OnSendAsyncException(tcs, exception);
                        return;
                    });
                    return;
                }
                // Fails the caller with the recorded errors if there are any, otherwise with a
                // plain "Connection lost." exception.
                var sendException = _webSocketSessionExceptions.Any() ? new AggregateException(_webSocketSessionExceptions) : new Exception("Connection lost.");
                OnSendAsyncException(tcs, sendException);
            }
        }

        private async Task EnsureConnectionIsOpen()
        {
            // Fast path without the semaphore; the test is repeated after acquiring it because
            // another sender may have opened the socket in the meantime.
            if (IsConnected)
            {
                return;
            }
            // The wait is cancellable, so Dispose releases senders that are blocked here.
            await _openLock.WaitAsync(CancellationToken).ConfigureAwait(false);
            try
            {
                if (!IsConnected)
                {
                    await OpenAsync().ConfigureAwait(false);
                }
            }
            finally
            {
                _openLock.Release();
            }
        }

        private void OnMessage(string message)
        {
            TaskCompletionSource<Response> taskCompletionSource = null;
            try
            {
                var timestamp = Stopwatch.GetTimestamp();
                // Every inbound message is parsed as a JSON object; a parse failure falls into the
                // catch below and is handled as a socket error, which closes the connection.
                var response = new Response(JObject.Parse(message)) { Serializer = InboundSerializer };
                var id = response.Id;
                LogPerformance(PerformanceType.MessageReceived, timestamp, id, message.Length, message);
                Log(string.Format(CultureInfo.InvariantCulture, "RECEIVE: --- {2} [{0}]{3}{1}", id, response.Json.ToString(Formatting.Indented), GetHashCode(), Environment.NewLine));
                // ResponseEvent fires for every parsed message, replies and pushes alike, before
                // the message is routed.
                OnResponse(response);
                // TryRemove lets each reply complete its caller once; a second message with the
                // same id, or one whose id was cleared on close, takes the push path.
                if (_callbacks.TryRemove(id, out taskCompletionSource))
                {
                    // response for request
                    HandleResponse(taskCompletionSource, response);
                }
                else
                {
                    // push message
                    HandlePushResponse(response);
                }
            }
            catch (Exception exception)
            {
                Log(string.Format(CultureInfo.InvariantCulture, "RECEIVE: --- {1} [MALFORMED JSON: {2}]{3}{0}", message, GetHashCode(), exception.Message, Environment.NewLine));
                // Any exception here, including one thrown by HandlePushResponse for an unknown
                // method or by an event handler, is recorded and closes the connection.
                OnWebSocketSessionError(exception);
            }
            finally
            {
                // Runs whether or not handling succeeded, so a matched request is dropped from the
                // pending map in both cases.
                if (taskCompletionSource != null)
                {
                    Request dummy;
                    _sentRequests.TryRemove(taskCompletionSource, out dummy);
                }
            }
        }

        /// <summary>
        /// Static, so it is shared by all connections; one error reply passes through as a normal
        /// result, and the flag is then reset.
        /// </summary>
        internal static bool ExpectingError { get; set; }

        private void HandleResponse(TaskCompletionSource<Response> taskCompletionSource, Response response)
        {
            if (response.IsError)
            {
                if (!ExpectingError)
                {
                    // The error object is read with Deserialize, which yields null when the field
                    // is missing or does not convert.
                    var error = response.Value<MethodInvocationException.Error>("error", Deserialize<MethodInvocationException.Error>);

                    OnSendAsyncException(taskCompletionSource, CreateMethodInvocationException(error));
                    return;
                }
                ExpectingError = false;
            }
            // If the connection was cancelled, the caller is faulted with
            // OperationCanceledException; SetResult below then finds the task already complete and
            // throws, and TrySetException in the catch leaves the cancellation in place.
            if (CancellationToken.IsCancellationRequested)
            {
                OnSendAsyncException(taskCompletionSource, new OperationCanceledException(CancellationToken));
            }
            try
            {
                taskCompletionSource.SetResult(response);
            }
            catch (Exception exception)
            {
                OnSendAsyncException(taskCompletionSource, exception);
            }
        }

        /// <summary>
        /// Internal and virtual, so a subclass can map the server error to another exception type.
        /// </summary>
        internal virtual MethodInvocationException CreateMethodInvocationException(MethodInvocationException.Error error)
        {
            return new MethodInvocationException(error.Message, error);
        }

        public event EventHandler<PushMessageEventArgs> PushMessageEvent;

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object,System.Object)")]
        private void HandlePushResponse(Response response)
        {
            // A push message belongs to no sent request, so the performance record uses
            // UnknownRequest as its id.
            LogPerformance(PerformanceType.MessageReceived, Stopwatch.GetTimestamp(), UnknownRequest, response.ToString().Length, response.ToString());

            Log("### PUSH MESSAGE RECEIVED ###");
            // Only messages with a method field are checked; the others go straight to
            // PushMessageEvent.
            if (response.Keys.Contains("method"))
            {
                var method = response.Value<ClientMessageMethod>("method", Deserialize<ClientMessageMethod>);
                switch (method)
                {
                    // Session closure and engine loss are not treated as errors here; subscribers
                    // learn of them only through PushMessageEvent.
                    case ClientMessageMethod.SessionClosed:
                        break;
                    case ClientMessageMethod.EngineSessionLost:
                        break;
                    case ClientMessageMethod.ResourceCommunicationError:
                    case ClientMessageMethod.PersistenceLevel:
                    case ClientMessageMethod.AuthorizationHandler:
                    case ClientMessageMethod.Unmanaged:
                    case ClientMessageMethod.SessionTimedOut:
                    case ClientMessageMethod.Unknown:
                        // These methods become socket errors built from severity and message,
                        // which close the connection and fail pending requests; push subscribers
                        // are still notified afterwards. A missing params object gives null here,
                        // and the resulting exception is caught in OnMessage.
                        var parameters = response.Value<ClientMessageParams>("params", Deserialize<ClientMessageParams>);
                        OnWebSocketSessionError(new Exception($"{method} [{parameters.Severity}]: {parameters.Message}"));
                        break;
                    default:
                        // Any other method value throws; OnMessage catches it, closes the
                        // connection and skips PushMessageEvent.
                        throw new ArgumentOutOfRangeException(nameof(response), @"Not a valid method");
                }
            }

            PushMessageEvent?.Invoke(this, new PushMessageEventArgs(response));
        }

        public event EventHandler<Response> ResponseEvent;
        private void OnResponse(Response response)
        {
            ResponseEvent?.Invoke(this, response);
        }

        public event EventHandler<CommunicationErrorEventArgs> CommunicationErrorEvent;
        private void OnCommuncationError(CommunicationErrorEventArgs e)
        {
            CommunicationErrorEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Common path for socket failures: container callbacks, failed sends after all retries,
        /// malformed messages and error pushes all arrive here.
        /// </summary>
        internal void OnWebSocketSessionError(Exception exception)
        {
            var exceptionAsCommException = exception as GeneralCommunicationException;
            // A close-frame error is logged as a plain close; any other error is logged with its
            // stack trace when it has one.
            if (exceptionAsCommException != null && exceptionAsCommException.CommunicationError == CommunicationErrorType.CloseDataMessageReceived)
            {
                Log(string.Format(CultureInfo.InvariantCulture, "### WebSocket closed ### {0}", GetHashCode()));
            }
            else
            {
                Log(string.Format(CultureInfo.InvariantCulture, "### WebSocket Error: {0} ### {1}", exception.Message, GetHashCode()));
                if (exception.StackTrace != null)
                {
                    Log(string.Format(CultureInfo.InvariantCulture, "### WebSocket Stack Trace: {0}{1}{2}", GetHashCode(), Environment.NewLine, exception.StackTrace));
                }
            }

            // Subscribers hear of the error before it is recorded and the connection is closed.
            OnCommuncationError(new CommunicationErrorEventArgs(exception));
            // Recording it makes SendWithoutRetry refuse to send until the next successful open.
            _webSocketSessionExceptions.Push(exception);
            Close(exception);
        }

        /// <summary>
        /// Overload for MethodInvocationException; both overloads end in TrySetException, so a
        /// caller that is already completed is left unchanged.
        /// </summary>
        private void OnSendAsyncException(TaskCompletionSource<Response> taskCompletionSource, MethodInvocationException exception)
        {
            OnSendAsyncException(taskCompletionSource, (Exception) exception);
        }

        private static void OnSendAsyncException(TaskCompletionSource<Response> taskCompletionSource, Exception exception)
        {
            taskCompletionSource.TrySetException(exception);
        }

        internal string Serialize(Request request, Formatting formatting = Formatting.None)
        {
            // Only request.Call goes on the wire; Formatting.None gives compact JSON.
            return Serialize(request.Call).ToString(formatting);
        }

        internal JToken Serialize(object value)
        {
            return JToken.FromObject(value, OutboundSerializer);
        }

        /// <summary>
        /// Returns default(T) both for a null token and for any conversion failure, so callers get
        /// null or zero instead of a deserialization exception.
        /// </summary>
        public virtual T Deserialize<T>(JToken token)
        {
            if (token == null)
            {
                return default(T);
            }
            try
            {
                return (T)token.ToObject(typeof(T), InboundSerializer);
            }
            catch
            {
                return default(T);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Set before the cleanup, so a nested Dispose from the steps below returns at
                // once.
                _disposed = true;
                if (disposing)
                {
                    Log($"### Disposing ### {GetHashCode()}");
                    // Cancelling first stops retry delays, waits for the open and continuations
                    // before pending requests are faulted with ObjectDisposedException.
                    _tokenSource.Cancel();
                    _tokenSource.Dispose();
                    Close(new ObjectDisposedException(GetType().FullName));
                    TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
                }
            }
        }

        private void ClearPendingRequests(Exception exception)
        {
            // Every pending caller gets the same exception; clearing the id map means that late
            // replies for these ids are handled as pushes.
            _sentRequests.Keys.ToList().ForEach(k => k.TrySetException(exception));
            _sentRequests.Clear();
            _callbacks.Clear();
        }

        public static IWebSocketFactory WebSocketFactory
        {
            // Blocks the calling thread until the shared factory task completes, which on first
            // use includes building the Autofac container.
            get { return JsonRpc.WebSocketFactory.GetWebSocketFactory().ConfigureAwait(false).GetAwaiter().GetResult(); }
            set { JsonRpc.WebSocketFactory.SetWebSocketFactory(value); }
        }
    }
}
