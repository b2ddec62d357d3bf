using System;
using System.Net.Sockets;
using Autofac;
using SelneTro.Common.Communication.Header;
using SelneTro.Common.Communication.Security;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
    /// <summary>
    /// Implements <see cref="IWebSocketFactory"/>.
    /// </summary>
    public class WebSocketFactory : IWebSocketFactory
    {
        private readonly ILifetimeScope _currentScope;
        private readonly ISecurityConfigurator _securityConfigurator;

        /// <summary>
        /// Instantiate a <see cref="WebSocketFactory"/> with an <see cref="ILifetimeScope"/>.
        /// The <see cref="ILifetimeScope.BeginLifetimeScope()"/> is used to create a lifetimescope when instantiating new sockets.
        /// In other words, context which has been created in the scope assigned to this factory is not available for instantiation of new sockets.
        /// Though, the root scope should be registered with 
        /// as <c>Autofac.Builder.RegistrationExtensions.RegisterInstance&lt;ILifetimeScope&gt;(IComponentContext)</c>, 
        /// which secures the greatest flexibility for new sockets to register sutable and needed context during instantiation.
        /// </summary>
        /// <param name="currentScope"></param>
        /// <param name="securityConfigurator"></param>
        public WebSocketFactory(ILifetimeScope currentScope, ISecurityConfigurator securityConfigurator)
        {
            if (null == currentScope)
                throw new ArgumentNullException("currentScope");
            if (null == securityConfigurator)
                throw new ArgumentNullException("securityConfigurator");

            _currentScope = currentScope;
            _securityConfigurator = securityConfigurator;
        }

        private IWebSocketHandler NewWebSocketHandler(out ILifetimeScope lifetime)
        {
            // Each handler gets its own child scope, so registrations made while building it stay
            // local to that handler; the session it makes disposes the scope with itself, and a
            // failed attempt disposes it before reporting the error.
            lifetime = _currentScope.BeginLifetimeScope();

            // Resolving a Func and invoking it yields a fresh handler instance from the child
            // scope.
            return lifetime.Resolve<Func<IWebSocketHandler>>()();
        }

        public ISecurityConfigurator SecurityConfigurator
        {
            get { return _securityConfigurator; }
        }

        /// <summary>
        /// Returns at once; the session or the failure arrives later through onConnect or onError.
        /// </summary>
        public void GetWebSocketSessionAsync(Uri remoteUri, string appSessionName,
            ClientSecurityConfiguration clientSecurityConfiguration,
            Action<IWebSocketSession> onConnect, Action<Exception> onError)
        {
            // A new handler and scope are created per outgoing connection attempt.
            var webSocketHandler = NewWebSocketHandler(out var lifetime);
            webSocketHandler.NewClientWebSocketAsync(remoteUri, appSessionName, clientSecurityConfiguration, onConnect, ex =>
            {
                lifetime.Dispose();
                onError(ex);
            });
        }

        /// <summary>
        /// Sets up a listener to accept new websocket sessions.
        /// Each call to the function <c>onConnect</c> resets the listeners.
        /// </summary>
        /// <param name="listener"></param>
        /// <param name="securityConfiguration"></param>
        /// <param name="onConnect"></param>
        /// <param name="onError"></param>
        /// <param name="webSocketUpgradeValidator">If set, this is called after the websocket has been detected to validate the websocket-upgrade. Because the web-socket wasn't accepted yet, a failed validation
        /// outcome will cause the web-socket request to be rejected (closed)</param>
        public void SetupListenerToAcceptWebSocketAsync(TcpListener listener, SecurityConfiguration securityConfiguration,
            Action<IServerWebSocketSession> onConnect, Action<Exception> onError, Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> webSocketUpgradeValidator = null)
        {
            var webSocketHandler = NewWebSocketHandler(out var lifetime);
            // Each accepted or failed connection re-arms the listener, so exactly one pending
            // accept stays outstanding per chain.
            webSocketHandler.IncomingServerWebSocketAsync(listener,securityConfiguration,session =>
            {
                // Re-arming before calling onConnect lets the next client be accepted even if
                // onConnect blocks or throws.
                SetupListenerToAcceptWebSocketAsync(listener, securityConfiguration, onConnect, onError, webSocketUpgradeValidator);
                onConnect(session);
            }, exception =>
            {
                lifetime.Dispose();
                // Re-arming also happens on error, so one failed handshake does not stop the
                // listener, unless the listener itself is no longer bound.
                if (listener.Server.IsBound)
                    SetupListenerToAcceptWebSocketAsync(listener, securityConfiguration, onConnect, onError, webSocketUpgradeValidator);
                onError(exception);
            },webSocketUpgradeValidator );

        }
    }
}
