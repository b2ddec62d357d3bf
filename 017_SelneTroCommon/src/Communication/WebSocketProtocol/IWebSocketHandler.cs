/*
 * Internal interface, visible only inside this assembly, whose signatures mirror
 * IWebSocketFactory. It starts client WebSocket sessions to a URI or accepts server sessions on a
 * listener, delivering each result or error through callbacks, with an optional upgrade validator
 * on the server side.
 */
using System;
using System.Net.Sockets;
using SelneTro.Common.Communication.Header;
using SelneTro.Common.Communication.Security;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	interface IWebSocketHandler
	{
		void NewClientWebSocketAsync (Uri remoteUri, 
			string appSessionName, 
            ClientSecurityConfiguration clientSecurityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError);

		void IncomingServerWebSocketAsync(TcpListener listener, 
            SecurityConfiguration securityConfiguration,
			Action<IServerWebSocketSession> onComplete, Action<Exception> onError,
            Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> websocketUpgradeValidator = null);
	}
}
