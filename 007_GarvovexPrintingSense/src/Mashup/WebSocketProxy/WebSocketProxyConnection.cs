/*
 * Wraps one engine WebSocket session for a registered app. The constructor loads a new engine
 * session and takes its socket container. ConnectAsync opens the container with callbacks for
 * incoming messages and errors, SendAsync forwards text, and CloseAsync shuts the connection down.
 * Opening and closing take a write lock, and sends take a read lock, so a send never overlaps an
 * open or a close. The _closed event makes the connection one-shot: after it is set, ConnectAsync
 * throws and CloseAsync returns at once. Errors reported by the session are stacked and make every
 * later send fail.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelneTro.JsonRpc;
namespace Garvovex.Printing.Sense.Mashup.WebSocketProxy {
internal class WebSocketProxyConnection
{
  private readonly ManualResetEvent _closed = new ManualResetEvent(false);
  private readonly ReaderWriterLockSlim _statusLock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
  private readonly CancellationToken _token = new CancellationTokenSource(Timeout.Infinite).Token;
  /// <summary>
  /// Collects errors reported by the container and exceptions thrown by OnMessage handlers. A
  /// successful open clears it.
  /// </summary>
  private readonly ConcurrentStack<Exception> _webSocketSessionExceptions = new ConcurrentStack<Exception>();
  private readonly Task<IWebSocketSessionContainer> _connection;
  private readonly SenseAppInfo _senseAppInfo;

  public WebSocketProxyConnection(SenseAppInfo senseAppInfo)
  {
    this._senseAppInfo = senseAppInfo;
    Garvovex.Engine.ILocation location;
    Garvovex.Engine.IAppIdentifier appIdentifier;
    // A fresh engine session is loaded for each proxy connection. The container is obtained here
    // but opened only in ConnectAsync.
    Garvovex.Engine.ISession session = this._senseAppInfo.LoadNewSession(out location, out appIdentifier, 300000, false);
    this._connection = this.CreateConnectionAsync(((SelneTro.JsonRpc.ILocation) location).GetWebSocketSessionContainer((SelneTro.JsonRpc.ISession) session));
  }

  public event EventHandler<string> OnMessage;

  public string SessionKey => this._senseAppInfo.SessionKey;

  public Uri ServerUri => this._senseAppInfo.EngineUri;

  private Task<IWebSocketSessionContainer> CreateConnectionAsync(IWebSocketSessionContainer socketContainer)
  {
    // Wraps the container in a task that the other methods await before using it.
    return Task.Run<IWebSocketSessionContainer>((Func<IWebSocketSessionContainer>) (() => socketContainer), this._token);
  }

  /// <summary>
  /// The returned task runs the open. The caller is held on canReturn only until the worker takes
  /// the write lock or finishes, not until the open completes. A container that is already
  /// connected yields a task that completes without reopening.
  /// </summary>
  public Task ConnectAsync()
  {
    if (this._closed.WaitOne(0))
      throw new InvalidOperationException("WebSocketProxyConnection is closed");
    ManualResetEventSlim canReturn = new ManualResetEventSlim(false);
    Task task = Task.Run((Func<Task>) (async () =>
    {
      try
      {
        if (this._closed.WaitOne(0))
          throw new InvalidOperationException("WebSocketProxyConnection is closed");
        IWebSocketSessionContainer connection = await this._connection.ConfigureAwait(false);
        CancellationToken token = this._token;
        token.ThrowIfCancellationRequested();
        if (!connection.IsConnected)
        {
          this._statusLock.EnterWriteLock();
          try
          {
            canReturn.Set();
            if (this._closed.WaitOne(0))
              throw new InvalidOperationException("WebSocketProxyConnection is closed");
            // The second IsConnected check under the write lock means concurrent callers open the
            // container only once.
            if (!connection.IsConnected)
            {
              token = this._token;
              token.ThrowIfCancellationRequested();
              // Waits on Result while holding the write lock, so sends and closes block until the
              // open finishes.
              switch (connection.OpenAsync(new Action<string>(this.DoOnMessage), new Action<Exception>(this.OnWebSocketSessionError), this._token).Result)
              {
                case WebSocketConnectionResults.Connected:
                  this._webSocketSessionExceptions.Clear();
                  break;
                case WebSocketConnectionResults.Failed:
                  throw new AggregateException((IEnumerable<Exception>) this._webSocketSessionExceptions);
                case WebSocketConnectionResults.Cancelled:
                  // Close runs on another task because CloseAsync needs the write lock this thread
                  // holds, and the lock does not allow recursion.
                  Task.Run((Func<Task>) this.CloseAsync);
                  token = this._token;
                  token.ThrowIfCancellationRequested();
                  break;
                // Any other result is treated as a timeout: a close is scheduled and a
                // TimeoutException is thrown.
                default:
                  TimeoutException exception = new TimeoutException("WebSocketProxyConnection \"Connect\" timed out.");
                  Task.Run((Func<Task>) this.CloseAsync);
                  throw exception;
              }
            }
          }
          finally
          {
            this._statusLock.ExitWriteLock();
          }
        }
      }
      finally
      {
        canReturn.Set();
      }
    }), this._token);
    canReturn.Wait(this._token);
    return task;
  }

  public async Task CloseAsync()
  {
    if (this._closed.WaitOne(0))
      return;
    // After closing, OnMessage subscribers are cleared and _closed is set, even when the container
    // was never connected.
    IWebSocketSessionContainer client = await this._connection.ConfigureAwait(false);
    this._statusLock.EnterWriteLock();
    try
    {
      if (!this._closed.WaitOne(0))
      {
        try
        {
          if (!client.IsConnected)
            return;
          this.OnMessage = null;
          client.Close();
          return;
        }
        finally
        {
          this._closed.Set();
        }
      }
    }
    finally
    {
      this._statusLock.ExitWriteLock();
    }
  }

  public void Connect()
  {
    this.ConnectAsync().Wait();
  }

  public void Close()
  {
    this.CloseAsync().Wait();
  }

  private void DoOnMessage(string message)
  {
    try
    {
      this.OnMessage?.Invoke(this, message);
    }
    catch (Exception ex)
    {
      this.OnWebSocketSessionError(ex);
    }
  }

  private void OnWebSocketSessionError(Exception exception)
  {
    this._webSocketSessionExceptions.Push(exception);
    // The close is started but not awaited.
    this.CloseAsync();
  }

  public async Task SendAsync(string message)
  {
    IWebSocketSessionContainer client = await this._connection.ConfigureAwait(false);
    this._statusLock.EnterReadLock();
    try
    {
      // Any recorded error fails the send, even while the container still reports it is connected.
      // One error is rethrown as itself, none gives "Connection lost.", and several give an
      // AggregateException.
      if (!client.IsConnected || Enumerable.Any<Exception>((IEnumerable<Exception>) this._webSocketSessionExceptions))
      {
        AggregateException aggregateException = new AggregateException((IEnumerable<Exception>) this._webSocketSessionExceptions);
        throw aggregateException.InnerExceptions.Count <= 1 ? aggregateException.InnerException ?? new Exception("Connection lost.") : (Exception) aggregateException;
      }
      client.SendMessage(message, (Action<Exception>) (exception => throw exception));
    }
    finally
    {
      this._statusLock.ExitReadLock();
    }
  }
}
}
