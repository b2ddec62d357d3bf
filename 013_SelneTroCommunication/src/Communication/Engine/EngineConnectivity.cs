/*
 * Tracks, per service, whether an engine answers WebSocket pings. SetUp records the engine URI and
 * dual-mode flag, then starts a ping loop, or restarts it when those settings change. The socket
 * factory calls SocketEstablished, which wraps the socket in an EngineConnectivitySession and runs
 * that session's blocking ping loop on the callback's thread. Each ping result raises
 * EngineConnected or EngineDisconnected, which update the flag that Exists reads; socket errors
 * raise SessionRestart, which disposes the stored pair, waits five seconds and reconnects. Dispose
 * cancels the shared token so pending retries and loops stop, then disposes the stored sessions.
 */
namespace SelneTro.Communication.Communication.Engine
{
    using System;
    using SelneTro.ExtendedFramework.Extensions;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using WebSocketProtocol;
    using Log;
    using Security;

    /// <summary>
    /// Provides functionality for establishing and maintaining connectivity between a client and an engine
    /// in terms of uptime/downtime.
    /// </summary>
    public class EngineConnectivity : IEngineConnectivity, IDisposable
    {
        /// <summary>
        /// Type used as the logger's category.
        /// </summary>
        private static readonly Type DeclaringType = MethodBase.GetCurrentMethod().DeclaringType;
        /// <summary>
        /// One token shared by every service's connect, retry and ping loop; only Dispose cancels
        /// it, and that ends all of them.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Per service, Item1 is the engine URI and Item2 is the dual-mode flag passed to the
        /// socket factory.
        /// </summary>
        private readonly ConcurrentDictionary<SelneTroService, Tuple<Uri, bool>> _settingsStore;
        /// <summary>
        /// Socket and session pair for a service whose ping loop is running; StartContinuousPing
        /// skips services found here, and restarts remove the entry.
        /// </summary>
        private readonly ConcurrentDictionary<SelneTroService, Tuple<IWebSocketSession, EngineConnectivitySession>> _sessionStore;
        /// <summary>
        /// Last ping outcome per service; a missing entry means unknown, which Exists reports as
        /// false.
        /// </summary>
        private readonly ConcurrentDictionary<SelneTroService, bool> _engineAlive;
        private readonly ICommLogManager _logManager;
        private readonly IWebSocketFactory _webSocketFactory;
        private readonly ISecurityConfigurator _securityConfigurator;
        private readonly ICommLog _log;

        public EngineConnectivity(IWebSocketFactory webSocketFactory, ISecurityConfigurator securityConfigurator, ICommLogManager logManager)
        {
            this._webSocketFactory = webSocketFactory;
            this._securityConfigurator = securityConfigurator;
            this._logManager = logManager;
            this._log = logManager.GetLogger(CommLogFacility.System, DeclaringType);
            this._settingsStore = new ConcurrentDictionary<SelneTroService, Tuple<Uri, bool>>();
            this._sessionStore = new ConcurrentDictionary<SelneTroService, Tuple<IWebSocketSession, EngineConnectivitySession>>();
            this._engineAlive = new ConcurrentDictionary<SelneTroService, bool>();
        }

        /// <summary>
        /// Stores the settings and chooses the follow-up inside AddOrUpdate, but runs it only
        /// afterwards, because the dictionary may call its delegates more than once under
        /// contention. Example: on a second call with the same URI and flag, actionAfterSetUp stays
        /// null and the running loop is untouched. A new URI triggers a restart, which first sleeps
        /// five seconds on the caller's thread.
        /// </summary>
        public void SetUp(SelneTroService usedByService, Uri engineUri, bool dualMode)
        {
            var cancellationToken = this._cancellationTokenSource.Token;
            try
            {
                Action actionAfterSetUp = null;
                this._settingsStore.AddOrUpdate(
                    usedByService,
                    service =>
                    {
                        actionAfterSetUp = () => this.StartContinuousPing(service, cancellationToken);
                        return new Tuple<Uri, bool>(engineUri, dualMode);
                    },
                    (service, originalConfig) =>
                    {
                        if (originalConfig.Item1 != engineUri || originalConfig.Item2 != dualMode)
                        {
                            actionAfterSetUp = () =>
                            {
                                this.RestartContinuousPing(service, cancellationToken);
                            };
                            return new Tuple<Uri, bool>(engineUri, dualMode);
                        }
                        return originalConfig;
                    });
                actionAfterSetUp?.Invoke();
            }
            catch (Exception exception)
            {
                // Failures after Dispose has cancelled the token are dropped; any other failure is
                // logged and rethrown.
                if (!cancellationToken.IsCancellationRequested)
                {
                    this._log.Error("Failed to set up engine websocket connectivity", exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// True only when the last ping got a pong in time; false before the first result, after a
        /// timeout, or while restarting.
        /// </summary>
        public bool Exists(SelneTroService forService)
        {
            return this._engineAlive.TryGetValue(forService, out var value) && value;
        }

        private void StartContinuousPing(SelneTroService senseService, CancellationToken cancellationToken)
        {
            // SetUp must have stored settings first; a start for an unknown service throws here.
            if (!this._settingsStore.TryGetValue(senseService, out var settings))
                throw new ArgumentException($"Unable to get settings for {senseService}.", nameof(senseService));
            // Avoids a second socket while a stored session is live; if concurrent starts both get
            // past this check, TryAdd in SocketEstablished resolves it.
            if (this._sessionStore.ContainsKey(senseService))
            {
                this._log.Debug($"Continous ping for {senseService} already running");
            }
            else
            {
                // The outcome comes back through callbacks: success hands the socket to
                // SocketEstablished, and failure schedules a retry unless the token is cancelled.
                this._webSocketFactory.GetWebSocketSessionAsync(settings.Item1, "",
                    this._securityConfigurator.OpenAsService(senseService),
                    webSocketSession => this.SocketEstablished(webSocketSession, senseService, cancellationToken),
                    exception =>
                    {
                        string message = $"Failed to establish web socket connection for service {senseService} with {this._settingsStore[senseService].Item1}";
                        if (!cancellationToken.IsCancellationRequested)
                        {
                            // The retry waits five seconds and calls StartContinuousPing again, so
                            // an unreachable engine is retried about every five seconds until
                            // Dispose.
                            this.RestartContinuousPing(senseService, cancellationToken, message, exception);
                        }
                    },
                    settings.Item2);
            }
        }

        /// <summary>
        /// Tears down the stored pair and clears the alive flag so Exists returns false. It then
        /// waits five seconds on the calling thread before reconnecting. A given errorMessage is
        /// logged at debug level first.
        /// </summary>
        private void RestartContinuousPing(SelneTroService senseService, CancellationToken cancellationToken, string errorMessage = null, Exception exception = null)
        {
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                this._log.Debug(errorMessage, exception);
            }
            if (this._sessionStore.TryRemove(senseService, out var sessions))
            {
                this.DisposeSessions(senseService, sessions);
            }
            this._engineAlive.TryRemove(senseService, out _);
            if (!cancellationToken.IsCancellationRequested)
            {
                // The pause spaces out reconnect attempts and blocks whichever thread raised the
                // restart, such as a socket error callback.
                Thread.Sleep(TimeSpan.FromSeconds(5));
                this.StartContinuousPing(senseService, cancellationToken);
            }
        }

        /// <summary>
        /// Handlers are detached before the session is disposed, so a closing session can no longer
        /// change the alive flag or trigger another restart. Disposing the session also ends its
        /// ping loop.
        /// </summary>
        private void DisposeSessions(SelneTroService senseService, Tuple<IWebSocketSession, EngineConnectivitySession> sessions)
        {
            if (sessions.Item1 != null)
            {
                this._log.Debug($"Closing web socket (for engine connectivity) with Engine (uri: {this._settingsStore[senseService].Item1}) for {senseService}");
                sessions.Item1.SafeDispose();
            }
            if (sessions.Item2 != null)
            {
                sessions.Item2.EngineConnected -= this.EngineConnected;
                sessions.Item2.EngineDisconnected -= this.EngineDisconnected;
                sessions.Item2.SessionRestart -= this.SessionRestart;
                sessions.Item2.SafeDispose();
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void SocketEstablished(IWebSocketSession webSocketSession, SelneTroService senseService, CancellationToken cancellationToken)
        {
            // Because the handlers are subscribed before the cancellation check, both branches
            // dispose the session through DisposeSessions, which detaches them again.
            var session = new EngineConnectivitySession(webSocketSession, this._logManager, senseService);
            session.EngineConnected += this.EngineConnected;
            session.EngineDisconnected += this.EngineDisconnected;
            session.SessionRestart += this.SessionRestart;
            // Dispose may have run while the socket was connecting; the new pair is then closed at
            // once instead of being stored.
            if (cancellationToken.IsCancellationRequested)
            {
                this.DisposeSessions(senseService, new Tuple<IWebSocketSession, EngineConnectivitySession>(webSocketSession, session));
            }
            else
            {
                var sessions = new Tuple<IWebSocketSession, EngineConnectivitySession>(webSocketSession, session);
                if (!this._sessionStore.TryAdd(senseService, sessions))
                {
                    // Another session for this service is already stored; this one is closed.
                    this.DisposeSessions(senseService, sessions);
                    return;
                }
                this._log.Debug($"WebSocket (for engine connectivity) established with Engine (uri: {this._settingsStore[senseService].Item1}) for {senseService}");
                // Runs the ping loop on this thread and returns only after the session stops
                // through a restart, disposal or cancellation.
                session.InitiatePing(cancellationToken);
            }
        }

        /// <summary>
        /// Handlers for the session's ping results; the service argument selects which _engineAlive
        /// entry is overwritten, whatever its previous value.
        /// </summary>
        private void EngineConnected(object sender, SelneTroService senseService)
        {
            this._engineAlive.AddOrUpdate(senseService,
                service => true,
                (service, alive) => true);
        }


        private void EngineDisconnected(object sender, SelneTroService senseService)
        {
            this._engineAlive.AddOrUpdate(senseService,
                service => false,
                (service, alive) => false);
        }

        /// <summary>
        /// Uses the shared token, so a restart raised after Dispose clears state but does not
        /// reconnect.
        /// </summary>
        private void SessionRestart(object sender, SelneTroService senseService)
        {
            this.RestartContinuousPing(senseService, this._cancellationTokenSource.Token);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "It is disposed in this method via SafeDispose, which isn't recognized by Microstoft code analysis")]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            // Cancelling first means any callback or retry still in flight sees the cancellation
            // before its session is disposed.
            this._cancellationTokenSource.Cancel();
            this._cancellationTokenSource.Dispose();

            // Enumerating a ConcurrentDictionary does not throw if a restart changes it during the
            // loop.
            foreach (var w in this._sessionStore)
            {
                this.DisposeSessions(w.Key, w.Value);
            }
        }

        /// <summary>
        /// Runs one socket's ping cycle: it sends a ping carrying a fresh GUID, waits up to five
        /// seconds for a pong, reports the result through events, and repeats until stopped.
        /// </summary>
        public class EngineConnectivitySession : IDisposable
        {
            private static readonly Type DeclaringType = MethodBase.GetCurrentMethod().DeclaringType;
            /// <summary>
            /// Guards _pingIds, which the ping loop and the pong callback use from different
            /// threads.
            /// </summary>
            private readonly object _locker = new object();
            private readonly IWebSocketSession _webSocketSession;
            private readonly ICommLog _log;
            private readonly SelneTroService _senseService;
            /// <summary>
            /// Set by the pong callback and consumed by a single wait. A pong that arrives after
            /// its wait timed out leaves the event set, so the next wait returns at once.
            /// </summary>
            private readonly AutoResetEvent _pongReceived;
            /// <summary>
            /// GUIDs of pings sent since the last disconnect or restart, which clear the list.
            /// </summary>
            private readonly IList<Guid> _pingIds;
            /// <summary>
            /// Loop condition of InitiatePing; Dispose and a restart clear it, and nothing sets it
            /// again.
            /// </summary>
            private bool _checkPulse = true;

            public event EventHandler<SelneTroService> SessionRestart;
            public event EventHandler<SelneTroService> EngineConnected;
            public event EventHandler<SelneTroService> EngineDisconnected;

            public EngineConnectivitySession(IWebSocketSession webSocketSession, ICommLogManager logManager, SelneTroService senseService)
            {
                this._webSocketSession = webSocketSession;
                this._log = logManager.GetLogger(CommLogFacility.System, DeclaringType);
                this._senseService = senseService;
                this._pongReceived = new AutoResetEvent(false);
                this._pingIds = new List<Guid>();
            }

            public void InitiatePing(CancellationToken cancellationToken)
            {
                // Registered before the first ping is sent so that its pong reaches
                // PongMessageReceived; a socket error here raises SessionRestart.
                this._webSocketSession.SetupPongSubscription(this.PongMessageReceived,
                    exception =>
                    {
                        var message = $"Exception from web socket session for service {this._senseService}";
                        this._log.Debug(message, exception);
                        this.RaiseSessionRestartEvent(this._senseService);
                    });

                // Each pass takes about five seconds: either the pong wait times out, or a pong
                // arrives and CheckEnginePulse sleeps five seconds.
                do
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }
                    try
                    {
                        this.CheckEnginePulse();
                    }
                    catch (ObjectDisposedException) when (!this._checkPulse)
                    {
                        break;
                    }
                } while (this._checkPulse);
            }

            public void CheckEnginePulse()
            {
                // The ping payload is the GUID's 36-character text in UTF-8; PongMessageReceived
                // parses the pong text back into a GUID.
                var id = Guid.NewGuid();
                this.TryAddPingId(id);
                // Send errors arrive through the callback and raise SessionRestart, which stops
                // this loop after the current pass.
                this._webSocketSession.SendAsync(
                    new Frame(WebSocketOpcode.Ping, false, Encoding.UTF8.GetBytes(id.ToString()), null),
                    null,
                    exception =>
                    {
                        var error = $"Exception received when sending over web socket for service {this._senseService}";
                        this._log.Debug(error, exception);
                        this.RaiseSessionRestartEvent(this._senseService);
                    });

                // Any pong releases this wait, not only the one for this id. A timeout reports the
                // engine as disconnected, and the next ping starts at once.
                if (!this._pongReceived.WaitOne(TimeSpan.FromSeconds(5)))
                {
                    var message = $"Pong not received within five seconds for service {this._senseService}";
                    this._log.Debug(message);
                    this.RaiseEngineDisconnectedEvent(this._senseService);
                }
                else
                {
                    this.RaiseEngineConnectedEvent(this._senseService);
                    // Spaces successful pings five seconds apart.
                    Thread.Sleep(TimeSpan.FromSeconds(5));
                }
            }

            private void PongMessageReceived(string pongMessage)
            {
                // Signals first so the waiting ping is released even when the payload is not a
                // GUID, in which case Guid.Parse throws.
                this._pongReceived.Set();
                var pongId = Guid.Parse(pongMessage);
                if (!this.TryRemovePingId(pongId))
                {
                    var message = $"PongId {pongId} received cannot be matched with a PingId sent";
                    this._log.Debug(message);
                }
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "It is disposed in this method via SafeDispose, which isn't recognized by Microstoft code analysis")]
            protected virtual void Dispose(bool disposing)
            {
                if (!disposing)
                    return;
                // Cleared before the event is disposed so that InitiatePing treats the
                // ObjectDisposedException from the wait as a stop signal.
                this._checkPulse = false;
                if (this._pongReceived != null)
                {
                    this._pongReceived.SafeDispose();
                }
            }

            [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
            protected virtual void RaiseSessionRestartEvent(SelneTroService senseService)
            {
                // Stops this session's loop after its current pass and forgets outstanding ids
                // before the owner disposes and replaces the session.
                this._checkPulse = false;
                this.ClearPingId();
                this.SessionRestart?.Invoke(this, senseService);
            }

            [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
            protected virtual void RaiseEngineConnectedEvent(SelneTroService senseService)
            {
                this.EngineConnected?.Invoke(this, senseService);
            }

            [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
            protected virtual void RaiseEngineDisconnectedEvent(SelneTroService senseService)
            {
                // Outstanding ids are dropped on timeout, so the list holds only pings sent since
                // the last disconnect.
                this.ClearPingId();
                this.EngineDisconnected?.Invoke(this, senseService);
            }

            /// <summary>
            /// These helpers lock _pingIds and turn any exception into a false result, or into
            /// nothing for ClearPingId.
            /// </summary>
            private bool TryAddPingId(Guid id)
            {
                try
                {
                    lock (this._locker)
                    {
                        this._pingIds.Add(id);
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns true whether or not the id was present, because List.Remove's own result is
            /// ignored; it returns false only if an exception is thrown.
            /// </summary>
            private bool TryRemovePingId(Guid id)
            {
                try
                {
                    lock (this._locker)
                    {
                        this._pingIds.Remove(id);
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            private void ClearPingId()
            {
                try
                {
                    lock (this._locker)
                    {
                        this._pingIds.Clear();
                    }
                }
                catch (Exception)
                {
                    // ignore
                }


            }
        }
    }
}
