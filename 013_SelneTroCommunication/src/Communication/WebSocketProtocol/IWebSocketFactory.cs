/*
 * Entry point for websockets. One method sets up a TcpListener to accept server sessions and the
 * other opens a client session to a remote Uri; both report through onConnect and onError
 * callbacks.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using System;
    using System.Net.Sockets;

    using Communication.Header;
    using Communication.Security;

    public interface IWebSocketFactory
    {
        /// <summary>
        /// websocketUpgradeValidator is optional; it receives the request headers and returns a
        /// WebSocketUpgradeValidatorResult.
        /// </summary>
        void SetupListenerToAcceptWebSocketAsync(TcpListener listener, SecurityConfiguration securityConfiguration,
            Action<IServerWebSocketSession> onConnect, Action<Exception> onError,
            Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> websocketUpgradeValidator = null,
            Action<string, string> progressLogger = null);

        void GetWebSocketSessionAsync(Uri remoteUri, string appSessionName,
            ClientSecurityConfiguration clientSecurityConfiguration, Action<IWebSocketSession> onConnect,
            Action<Exception> onError, bool dualMode);

        /// <summary>
        /// The ISecurityConfigurator returned here builds the SecurityConfiguration and
        /// ClientSecurityConfiguration values the two methods take.
        /// </summary>
        ISecurityConfigurator SecurityConfigurator { get; }
    }
}
