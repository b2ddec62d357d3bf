/*
 * Internal counterpart of IWebSocketFactory, visible only inside this assembly, with the same
 * client and server operations. Its server method adds onAccept and a separate onAcceptError next
 * to onError, the same callback set as ITcpClientWrapperFactory.AcceptTcpClient.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using System;
    using System.Net.Sockets;

    using Communication.Header;
    using Communication.Security;

    internal interface IWebSocketHandler
    {
        void NewClientWebSocketAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration, Action<IWebSocketSession> onComplete, Action<Exception> onError, bool dualMode);

        void IncomingServerWebSocketAsync(TcpListener listener, SecurityConfiguration securityConfiguration, Action onAccept, Action<IServerWebSocketSession> onComplete, Action<Exception> onAcceptError, Action<Exception> onError, Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> websocketUpgradeValidator = null, Action<string, string> progressLogger = null);
    }
}
