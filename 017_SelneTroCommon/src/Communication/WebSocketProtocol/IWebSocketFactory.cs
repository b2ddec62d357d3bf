/*
 * Entry point for WebSocket connections. A server hands over a TcpListener and gets each accepted
 * session through onConnect; a client asks for a session to a remote URI. Both report failures
 * through onError, and the server side may pass an optional upgrade validator over the request
 * headers.
 */
using System;
using System.Net.Sockets;
using SelneTro.Common.Communication.Header;
using SelneTro.Common.Communication.Security;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public interface IWebSocketFactory
	{
		void SetupListenerToAcceptWebSocketAsync(TcpListener listener, SecurityConfiguration securityConfiguration, Action<IServerWebSocketSession> onConnect, Action<Exception> onError,
            Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> websocketUpgradeValidator = null);
		void GetWebSocketSessionAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration, Action<IWebSocketSession> onConnect, Action<Exception> onError);
		ISecurityConfigurator SecurityConfigurator { get; }
	}
}
