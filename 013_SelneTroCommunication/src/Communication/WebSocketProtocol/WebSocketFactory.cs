/*
 * Creates WebSocket sessions by resolving a fresh IWebSocketHandler from a new child Autofac
 * lifetime scope for each client connect or server accept. On the server side it keeps a listener
 * accepting in a loop. Each successful or failed accept re-arms the next one until the listener's
 * socket is gone or unbound.
 */
using System;
using Autofac;
using SelneTro.Communication.Communication.Security;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class WebSocketFactory : IWebSocketFactory
    {
        private readonly ILifetimeScope _currentScope;
        private readonly ISecurityConfigurator _securityConfigurator;

        public WebSocketFactory(ILifetimeScope currentScope, ISecurityConfigurator securityConfigurator)
        {
            if (currentScope == null)
            {
                throw new ArgumentNullException("currentScope");
            }

            if (securityConfigurator == null)
            {
                throw new ArgumentNullException("securityConfigurator");
            }

            this._currentScope = currentScope;
            this._securityConfigurator = securityConfigurator;
        }

        /// <summary>
        /// Each call begins a new child scope and resolves the handler through Autofac's implicit
        /// Func factory, so separate handlers do not share instances registered per lifetime scope.
        /// </summary>
        private IWebSocketHandler NewWebSocketHandler()
        {
            return this._currentScope.BeginLifetimeScope().Resolve<Func<IWebSocketHandler>>().Invoke();
        }

        public ISecurityConfigurator SecurityConfigurator
        {
            get { return this._securityConfigurator; }
        }

        public void GetWebSocketSessionAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration, Action<IWebSocketSession> onConnect, Action<Exception> onError, bool dualMode)
        {
            NewWebSocketHandler().NewClientWebSocketAsync(remoteUri, appSessionName, clientSecurityConfiguration, onConnect, onError, dualMode);
        }

        public void SetupListenerToAcceptWebSocketAsync(System.Net.Sockets.TcpListener listener, SecurityConfiguration securityConfiguration, Action<IServerWebSocketSession> onConnect, Action<Exception> onError, Func<Header.IHttpRequestHeaders, WebSocketUpgradeValidatorResult> webSocketUpgradeValidator = null, Action<string, string> progressLogger = null)
        {
            // A null listener, or one whose socket is no longer bound, ends the accept loop; this
            // check is the only exit from the recursion.
            var listenerSocket = listener?.Server;
            if (listenerSocket == null || !listenerSocket.IsBound)
            {
                return; // The listener has been shutdown.
            }

            // onAccept re-arms the listener as soon as a connection is accepted, so the next
            // accept is pending while this one finishes its upgrade and later reaches onConnect.
            NewWebSocketHandler().IncomingServerWebSocketAsync(listener, securityConfiguration, onAccept: () => SetupListenerToAcceptWebSocketAsync(listener, securityConfiguration, onConnect, onError, webSocketUpgradeValidator, progressLogger),
                onComplete: onConnect,
                onAcceptError: (exception) =>
                {
                    // After an accept failure the loop is re-armed before onError runs, so one bad
                    // accept does not stop the listener.
                    SetupListenerToAcceptWebSocketAsync(listener, securityConfiguration, onConnect, onError, webSocketUpgradeValidator, progressLogger);
                    onError(exception);
                },
                onError: onError, websocketUpgradeValidator: webSocketUpgradeValidator, progressLogger: progressLogger);
        }
    }
}
