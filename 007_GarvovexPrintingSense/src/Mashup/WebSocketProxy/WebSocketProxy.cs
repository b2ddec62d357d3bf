/*
 * Runs a TLS WebSocket server on the loopback address and relays text messages between each client
 * session and an engine connection opened for a registered app. Apps are registered under their
 * session key. A new session whose path token does not match a registered key is closed. Each
 * session maps to a lazily built WebSocketProxyConnection: client messages are forwarded through
 * SendAsync, and engine messages are sent back on the session. Closing a session, unregistering
 * its app or stopping the server closes the mapped connections. Stop does nothing if Start never
 * created the server.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Engine.Navigator.SelneTro.SDK.Rendering;
using SelneTro.Logging;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Command;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Logging;
using SuperSocket.SocketBase.Protocol;
using SuperSocket.WebSocket;
using SuperSocket.WebSocket.Protocol;
namespace Garvovex.Printing.Sense.Mashup.WebSocketProxy {
internal class WebSocketProxy
{
  private IQSLog _logger;
  private readonly int _port;
  private WebSocketServer _server;
  /// <summary>
  /// Holds one entry per session seen by the connect or close handlers. The Lazy lets the
  /// connection factory run at most once per stored entry, even when several threads read Value. A
  /// null Value marks a rejected session.
  /// </summary>
  private readonly ConcurrentDictionary<WebSocketSession, Lazy<WebSocketProxyConnection>> _connectionMaps = new ConcurrentDictionary<WebSocketSession, Lazy<WebSocketProxyConnection>>();
  /// <summary>
  /// Keys are compared case-insensitively, so two apps whose keys differ only in case cannot both
  /// be registered.
  /// </summary>
  private readonly ConcurrentDictionary<string, SenseAppInfo> _senseApps = new ConcurrentDictionary<string, SenseAppInfo>(StringComparer.InvariantCultureIgnoreCase);

  internal WebSocketProxy(IQSLogManager qsLogManager, int port)
  {
    this._logger = qsLogManager.GetLogger(SelneTro.Logging.Facility.Printing, this.GetType());
    this._port = port;
  }

  public void Start()
  {
    X509Certificate2 garvovexClientCertificate = Utils.GetGarvovexClientCertificate();
    if (garvovexClientCertificate == null)
      throw new InvalidOperationException("Could not find a valid Garvovex client certificate for WebSocketProxy for the current user.");
    string clientCertificateIssuer = garvovexClientCertificate.Issuer;
    // This callback is process-wide. It accepts outgoing TLS peers that have no policy errors, or
    // whose only error is a name mismatch and whose certificate has the same issuer as the client
    // certificate.
    ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback) ((sender, certificate, chain, sslPolicyErrors) =>
      sslPolicyErrors == SslPolicyErrors.None
      || sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch && certificate != null && string.Equals(certificate.Issuer, clientCertificateIssuer, StringComparison.Ordinal));
    // The server certificate is looked up by the client certificate's issuer, so both must come
    // from the same issuer.
    X509Certificate2 garvovexServerCertificate = Utils.GetGarvovexServerCertificate(garvovexClientCertificate.Issuer);
    if (garvovexServerCertificate == null)
      throw new InvalidOperationException("Could not find a valid server certificate for the machine.");
    ServerConfig config = new ServerConfig()
    {
      Ip = "127.0.0.1",
      Port = this._port,
      Security = "Tls12",
      Certificate = (ICertificateConfig) new CertificateConfig()
      {
        Thumbprint = garvovexServerCertificate.Thumbprint,
        StoreLocation = StoreLocation.LocalMachine,
        StoreName = "My"
      },
      LogCommand = false,
      LogAllSocketException = false,
      LogBasicSessionActivity = false,
      Name = "SelneTroPrintingWebSocketProxy",
      Mode = SocketMode.Tcp,
      MaxRequestLength = 80485760,
      MaxConnectionNumber = 400
    };
    this._server = new WebSocketServer();
    // Binary frames are received and discarded; only text messages are relayed.
    this._server.NewDataReceived += (SessionHandler<WebSocketSession, byte[]>) ((session, value) => { });
    this._server.NewSessionConnected += (SessionHandler<WebSocketSession>) (session =>
    {
      Lazy<WebSocketProxyConnection> lazy;
      // The entry is added and the pulse sent while holding the session's monitor, so a message
      // handler waiting in Monitor.Wait for this session wakes only after the entry exists.
      lock (session)
      {
        lazy = this._connectionMaps.GetOrAdd(session, key => new Lazy<WebSocketProxyConnection>((Func<WebSocketProxyConnection>) (() =>
        {
          string token;
          SenseAppInfo senseAppInfo;
          if (!WebSocketSessionValidator.TryValidateAndGetToken(key, out token) || token == null || !this._senseApps.TryGetValue(token, out senseAppInfo))
          {
            // A rejected session keeps its null-valued entry until SessionClosed removes it.
            key.Close(CloseReason.ApplicationError);
            return null;
          }
          WebSocketProxyConnection proxyConnection = new WebSocketProxyConnection(senseAppInfo);
          proxyConnection.OnMessage += (EventHandler<string>) ((sender, message) => key.Send(message));
          // The returned task is not awaited. If the open fails, later sends fail once SendAsync
          // finds the container not connected or finds recorded errors.
          proxyConnection.ConnectAsync();
          return proxyConnection;
        })));
        Monitor.Pulse(session);
      }
      // Reading Value outside the lock runs validation and the connect start without blocking
      // other handlers on the session monitor.
      _ = lazy.Value;
    });
    this._server.NewMessageReceived += (SessionHandler<WebSocketSession, string>) ((session, value) =>
    {
      Lazy<WebSocketProxyConnection> lazy;
      if (!this._connectionMaps.TryGetValue(session, out lazy))
      {
        lock (session)
        {
          if (!this._connectionMaps.TryGetValue(session, out lazy))
          {
            // The recheck inside the lock prevents a lost wakeup. A message that arrives before
            // the connect handler stored the entry waits up to 10 seconds for the pulse. After
            // that it gives up and the session is closed.
            if (!Monitor.Wait(session, 10000) || !this._connectionMaps.TryGetValue(session, out lazy))
              lazy = null;
          }
        }
      }
      // Value blocks until the factory finishes. A null result means the session was rejected.
      if (lazy == null || lazy.Value == null)
      {
        session.Close(CloseReason.ApplicationError);
      }
      else
      {
        Task task = lazy.Value.SendAsync(value);
        // The failure logging continuation is attached only when error logging is enabled at send
        // time.
        if (!this._logger.IsErrorEnabled)
          return;
        // Joins the flattened inner exception messages into one log line that names the engine URI
        // and the JSON that was sent.
        task.ContinueWith((Action<Task>) (t =>
        {
          if (!this._logger.IsErrorEnabled)
            return;
          List<string> errorMessages = new List<string>();
          foreach (Exception innerException in t.Exception.Flatten().InnerExceptions)
            errorMessages.Add(innerException.Message);
          this._logger.Error("Error sending request " + (lazy.Value != null ? " to " + lazy.Value.ServerUri.AbsoluteUri : string.Empty) + " with Json " + value + ". Errors: " + string.Join(", ", errorMessages.ToArray()));
        }), TaskContinuationOptions.NotOnRanToCompletion);
      }
    });
    this._server.SessionClosed += (SessionHandler<WebSocketSession, CloseReason>) ((session, value) =>
    {
      Lazy<WebSocketProxyConnection> lazy;
      // Removing the entry first means a session already handled by FastCloseMappedConnections
      // does not close its connection a second time.
      if (!this._connectionMaps.TryRemove(session, out lazy) || lazy.Value == null)
        return;
      lazy.Value.Close();
    });
    // Setup uses a console log factory and defaults for every other factory and filter.
    if (!this._server.Setup((IServerConfig) config, (ISocketServerFactory) null, (IReceiveFilterFactory<IWebSocketFragment>) null, (ILogFactory) new ConsoleLogFactory(), (IEnumerable<IConnectionFilter>) null, (IEnumerable<ICommandLoader<ICommand<WebSocketSession, IWebSocketFragment>>>) null))
      throw new Exception("WebSocketProxy setup failed");
    if (!this._server.Start())
      throw new Exception("WebSocketProxy start failed");
  }

  /// <summary>
  /// Closes every given session, and any connection it maps to, in parallel, then blocks until all
  /// of them finish. Entries are removed first so the SessionClosed handler skips them. A session
  /// with no entry, or with a rejected one, gets only a session close.
  /// </summary>
  private void FastCloseMappedConnections(WebSocketSession[] sessions)
  {
    Task.WaitAll(((IEnumerable<WebSocketSession>) sessions).SelectMany<WebSocketSession, Task>((Func<WebSocketSession, IEnumerable<Task>>) (session =>
    {
      Lazy<WebSocketProxyConnection> lazy;
      if (this._connectionMaps.TryRemove(session, out lazy) && lazy?.Value != null)
        return (IEnumerable<Task>) new Task[2]
        {
          Task.Run((Action) (() => session.Close(CloseReason.ServerShutdown))),
          lazy.Value.CloseAsync()
        };
      return (IEnumerable<Task>) new Task[1]
      {
        Task.Run((Action) (() => session.Close(CloseReason.ServerShutdown)))
      };
    })).ToArray<Task>());
  }

  public void Stop()
  {
    if (this._server == null)
      return;
    this._server.Stop();
    this._server.Dispose();
    // Whatever entries remain after the server stops are copied and closed.
    this.FastCloseMappedConnections(Enumerable.ToArray<WebSocketSession>((IEnumerable<WebSocketSession>) this._connectionMaps.Keys));
  }

  public bool RegisterSenseApp(SenseAppInfo info)
  {
    // Returns false and keeps the existing registration if the key is already present.
    return this._senseApps.TryAdd(info.SessionKey, info);
  }

  public bool UnregisterSenseApp(SenseAppInfo info)
  {
    // Only the key is used, so any info carrying the same session key unregisters the app. If no
    // app is registered under the key, no sessions are closed.
    string sessionKey = info.SessionKey;
    SenseAppInfo senseAppInfo;
    if (!this._senseApps.TryRemove(sessionKey, out senseAppInfo))
      return false;
    // Only sessions whose connection already exists are matched; unevaluated and rejected
    // sessions are skipped.
    KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>[] matchingConnections = Enumerable.ToArray<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>>(Enumerable.Where<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>>((IEnumerable<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>>) this._connectionMaps, (Func<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>, bool>) (c => c.Value != null && c.Value.IsValueCreated && c.Value.Value != null && string.Equals(c.Value.Value.SessionKey, sessionKey, StringComparison.Ordinal))));
    WebSocketSession[] sessions = Enumerable.ToArray<WebSocketSession>(Enumerable.Select<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>, WebSocketSession>((IEnumerable<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>>) matchingConnections, (Func<KeyValuePair<WebSocketSession, Lazy<WebSocketProxyConnection>>, WebSocketSession>) (c => c.Key)));
    this.FastCloseMappedConnections(sessions);
    return true;
  }
}
}
