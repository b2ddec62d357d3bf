/*
 * Builds one Autofac container per process, registering the communication module and SafeDns, and
 * resolves the IWebSocketFactory from it; both results are cached as tasks, and
 * SetWebSocketFactory can replace the factory. WebSocketSessionContainer uses that factory to open
 * a session at a URI built from the location and session. The outcome reaches OpenAsync through a
 * TaskCompletionSource that the connect callback, the error callback or a timeout timer completes,
 * whichever runs first.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Autofac;
using SelneTro.Communication;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Security;
using SelneTro.Communication.Communication.WebSocketProtocol;
using SelneTro.Communication.Ioc;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.JsonRpc
{
    internal class WebSocketFactory
    {
        private static readonly object WsFactoryLock = new object();
        private static readonly object IocLock = new object();
        private static Task<IWebSocketFactory> _wsFactoryTask;
        private static Task<IContainer> _getContainerTask;

        internal static void SetWebSocketFactory(IWebSocketFactory factory)
        {
            lock (WsFactoryLock)
            {
                // Replaces the cached task, so later reads return this factory without building
                // the container.
                _wsFactoryTask = Task.FromResult(factory);
            }
        }

        public static Task<IWebSocketFactory> GetWebSocketFactory()
        {
            // Double-checked: the unlocked test skips the lock once the task exists, and the
            // locked test stops two threads from both starting one.
            if (_wsFactoryTask == null)
            {
                lock (WsFactoryLock)
                {
                    if (_wsFactoryTask == null)
                    {
                        // Task.Run unwraps the inner task; if the container build fails, Result
                        // rethrows and the cached task stays faulted for every later caller.
                        _wsFactoryTask =
                            Task.Run(() => GetContainer().ContinueWith(containerTask => containerTask.Result.Resolve<IWebSocketFactory>()));
                    }
                }
            }
            return _wsFactoryTask;
        }

        private static Task<IContainer> GetContainer()
        {
            // The container task is created once; every caller shares it.
            lock (IocLock)
            {
                if (_getContainerTask == null)
                {
                    _getContainerTask = GetContainerAsync();
                }
            }
            return _getContainerTask;
        }

        private static Task<IContainer> GetContainerAsync()
        {
            return Task.Run(() =>
            {
                var builder = new ContainerBuilder();
                builder.RegisterModule<CommunicationInjectionModule>();
                // Registered after the module, so Autofac resolves IDnsHandler to SafeDns, since
                // the last registration wins; SingleInstance gives one handler per container.
                builder.RegisterType<SafeDns>().As<IDnsHandler>().SingleInstance();
                return builder.Build();
            });
        }
    }

    public class WebSocketSessionContainer : IWebSocketSessionContainer
    {
        /// <summary>
        /// Replaced on each OpenAsync; TrySetResult lets the first of connect, error or timer
        /// decide the result and makes the later ones do nothing.
        /// </summary>
        private TaskCompletionSource<WebSocketConnectionResults> _connectionCompletionSource;

        private ILocation Location { get; }
        private ISession Session { get; }
        private ClientSecurityConfiguration Security { get; }

        internal WebSocketSessionContainer(ILocation location, ISession session, ClientSecurityConfiguration security)
        {
            Location = location;
            Session = session;
            Security = security;
        }

        internal IWebSocketSession SocketSession { get; set; }

        /// <summary>
        /// True from a successful connect until Close.
        /// </summary>
        public bool IsConnected => SocketSession != null;

        public async Task<WebSocketConnectionResults> OpenAsync(Action<string> onMessage, Action<Exception> onError, System.Threading.CancellationToken cancellationToken)
        {
            _connectionCompletionSource = new TaskCompletionSource<WebSocketConnectionResults>();
            if (SocketSession == null)
            {
                // Completion is reported through the callbacks: connect stores the session and
                // yields Connected, while error forwards the exception and yields Failed.
                await GetWebSocketSessionAsync(socket =>
                {
                    OnWebSocketSessionConnect(socket, onMessage, onError);
                }, exception =>
                {
                    onError(exception);
                    _connectionCompletionSource.TrySetResult(WebSocketConnectionResults.Failed);
                }).ConfigureAwait(false);
            }
            else
            {
                _connectionCompletionSource.SetResult(WebSocketConnectionResults.AlreadyOpen);
            }

            // The timer is not awaited; after RpcConnection.Timeout milliseconds (30 s by default)
            // it sets TimedOut, or sets Cancelled if the token fires first, unless a result is
            // already set.
            Task.Delay(RpcConnection.Timeout, cancellationToken).ContinueWith(task =>
            {
                if (_connectionCompletionSource.Task.IsCompleted)
                {
                    return;
                }
                _connectionCompletionSource.TrySetResult(task.IsCanceled ? WebSocketConnectionResults.Cancelled : WebSocketConnectionResults.TimedOut);
            });

            return await _connectionCompletionSource.Task.ConfigureAwait(false);
        }

        public void SendMessage(string message, Action<Exception> onError = null)
        {
            if (!IsConnected)
            {
                throw new CommunicationErrorException("Attempted send on closed connection.");
            }
            // Not awaited; a failure is reported only through onError, and with no onError it is
            // dropped.
            SocketSession.SendAsync(message, () => { }, onError ?? (e => { }));
        }

        public void Close()
        {
            if (SocketSession != null)
            {
                // Disposing the session and clearing it makes IsConnected false; a second call
                // does nothing further.
                SocketSession.Dispose();
            }
            SocketSession = null;
        }

        private void OnWebSocketSessionConnect(IWebSocketSession webSocketSession, Action<string> onMessage, Action<Exception> onError)
        {
            // Stored before Connected is signalled, so IsConnected is true by the time OpenAsync
            // returns.
            SocketSession = webSocketSession;
            SocketSession.SetupSubscription(onMessage, onError);
            _connectionCompletionSource.TrySetResult(WebSocketConnectionResults.Connected);
        }

        private async Task GetWebSocketSessionAsync(Action<IWebSocketSession> onConnect, Action<Exception> onError)
        {
            var queryString = string.Empty;

            if (Location.CustomUserUrlParameters != null && Location.CustomUserUrlParameters.Any())
            {
                queryString = string.Empty;
                foreach (var parameter in Location.CustomUserUrlParameters)
                {
                    // The first parameter gets "?", later ones "&"; the parameters a=1 and b=2
                    // give "?a=1&b=2".
                    var separator = queryString == string.Empty ? "?" : "&";
                    queryString += separator + string.Format("{0}={1}", parameter.Key, parameter.Value);
                }
            }

            var virtualProxyPath = string.IsNullOrWhiteSpace(Location.VirtualProxyPath) ? string.Empty : $"/{Location.VirtualProxyPath}";

            // With proxy path "vp" and application path "myapp" this gives "/vp/app/myapp" plus
            // the query; the leading slash makes it replace any path in ServerUri.
            var serviceUri = string.Format("{0}/app/{1}{2}", virtualProxyPath, Session.ApplicationPath, queryString);

            var uri = new Uri(Location.ServerUri, serviceUri);

            var factory = await WebSocketFactory.GetWebSocketFactory().ConfigureAwait(false);
            // The session token and security settings go to the factory along with both callbacks,
            // which carry the result back to OpenAsync.
            factory.GetWebSocketSessionAsync(uri, Session.SessionToken, Security, onConnect, onError, true);
        }
    }
}
