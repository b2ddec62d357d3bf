/*
 * Sets up WebSocket sessions over TCP, either by dialing out as a client or by accepting
 * connections from a listener as a server. On the client path, a TCP client is connected and its
 * stream negotiated, with TLS when configured. An upgrade handshake is then sent carrying the app
 * session name, injected headers and any cookie. The caller then gets a session, unless redirect
 * handling is on and no cookie is known: then the proxy's first message is read, the login URI's
 * Location header is fetched, and the client path restarts once with redirect handling off. On the
 * server path, the accepted stream's request headers are parsed and run through an optional
 * validator, and a handshake or error response is sent. All results and failures travel through
 * callbacks, not return values.
 */
using System;
using SelneTro.ExtendedFramework.Extensions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web;
using Newtonsoft.Json;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Communication.Communication.Security;
using SelneTro.Communication.Communication.Tcp;
using SelneTro.Communication.Security;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public sealed class WebSocketHandler : IWebSocketHandler
    {
        private readonly ITcpClientWrapperFactory<ITcpClientWrapper> _tcpClientFactory;
        /// <summary>
        /// Dependencies that must be fresh per connection (header parser, request wrapper,
        /// websocket, session) are injected as factory delegates rather than instances.
        /// </summary>
        private readonly Func<ParseHeaderConfig, IHeaderParser> _newHeaderParser;
        private readonly IStreamFactory _streamFactory;
        private readonly ICertSetup _certSetup;
        private readonly Func<Uri, IWebRequestWrapper> _newRequestWrapper;
        private readonly Func<WebSocketConfiguration, IWebSocket> _newWebSocket;
        private readonly Func<IWebSocket, IHttpRequestHeaders, IServerWebSocketSession> _newWsSession;

        public WebSocketHandler(ITcpClientWrapperFactory<ITcpClientWrapper> tcpClientFactory,
            Func<ParseHeaderConfig, IHeaderParser> newHeaderParser,
            IStreamFactory streamFactory,
            ICertSetup certSetup,
            Func<Uri, IWebRequestWrapper> newRequestWrapper,
            Func<WebSocketConfiguration, IWebSocket> newWebSocket,
            Func<IWebSocket, IHttpRequestHeaders, IServerWebSocketSession> newWsSession)
        {
            // Every dependency is checked here, so a missing registration fails at construction
            // instead of inside an asynchronous callback.
            if (tcpClientFactory == null)
                throw new ArgumentNullException(nameof(tcpClientFactory));
            if (newHeaderParser == null)
                throw new ArgumentNullException(nameof(newHeaderParser));
            if (streamFactory == null)
                throw new ArgumentNullException(nameof(streamFactory));
            if (certSetup == null)
                throw new ArgumentNullException(nameof(certSetup));
            if (newRequestWrapper == null)
                throw new ArgumentNullException(nameof(newRequestWrapper));
            if (newWebSocket == null)
                throw new ArgumentNullException(nameof(newWebSocket));
            if (newWsSession == null)
                throw new ArgumentNullException(nameof(newWsSession));
            _tcpClientFactory = tcpClientFactory;
            _newHeaderParser = newHeaderParser;
            _streamFactory = streamFactory;
            _certSetup = certSetup;
            _newRequestWrapper = newRequestWrapper;
            _newWebSocket = newWebSocket;
            _newWsSession = newWsSession;
        }
        
        /// <summary>
        /// Performs a webSocket-handshake as a client
        /// </summary>
        /// <param name="remoteUri">The address to connect to in the form of an Uri</param>
        /// <param name="appSessionName">Name used of the valid app session</param>
        /// <param name="clientSecurityConfiguration">Security configuration</param>
        /// <param name="onComplete">Callback with the session wrapper that wraps the websocket</param>
        /// <param name="onError">Callback with the exception that occurred</param>
        /// <param name="dualMode">Identifies if this created wss should support both dual mode (true) or single mode (false)</param>
        public void NewClientWebSocketAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError, bool dualMode)
        {
            // The redirect flag comes from the configuration here; the private overload takes it
            // as a parameter so the reconnect after a redirect can switch it off.
            NewClientWebSocketAsync(remoteUri, appSessionName, clientSecurityConfiguration, onComplete, onError, clientSecurityConfiguration.HandleRedirect, dualMode);
        }

        public void IncomingServerWebSocketAsync(TcpListener listener, SecurityConfiguration securityConfiguration, Action onAccept, Action<IServerWebSocketSession> onComplete,
            Action<Exception> onAcceptError, Action<Exception> onError, Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> webSocketUpgradeValidator = null, Action<string, string> progressLogger = null)
        {
            var sslConnection = securityConfiguration.SslConnection;
            // Failures while accepting go to onAcceptError, while failures after a client is
            // accepted (stream negotiation, header parsing, handshake) go to onError.
            _tcpClientFactory.AcceptTcpClient(listener, onAccept, client =>
            {
                // With SslConnection.None no certificate is passed, so the stream stays plain; any
                // other mode negotiates using the service container's certificate.
                _streamFactory.NegotiateAsServer(client, sslConnection == SslConnection.None ? null : _certSetup.ServiceContainer.Certificate.MicrosoftCertificate, sslConnection,
                    asyncStream => { MakeServerWebSocketOfAsyncStream(asyncStream, securityConfiguration, onComplete, onError, webSocketUpgradeValidator); },
                    onError, progressLogger);
            }, onAcceptError, onError, progressLogger);
        }

        private void NewClientWebSocketAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError, bool handleRedirect, bool dualMode)
        {
            // dualMode reaches both the TCP client factory and the later websocket setup, and the
            // negotiation uses the configuration's SSL mode, certificate validation and
            // certificate collection.
            _tcpClientFactory.NewAndConnectedTcpClient(remoteUri, client =>
            {
                _streamFactory.NegotiateAsClient(client, remoteUri, clientSecurityConfiguration.SslConnection, clientSecurityConfiguration.CertificateValidation, clientSecurityConfiguration.CertificateCollection,
                    asyncStream =>
                    {
                        MakeClientWebSocketOfAsyncStream(asyncStream, appSessionName, clientSecurityConfiguration, onComplete, onError, handleRedirect, dualMode);
                    },
                    onError);
            },
            onError, dualMode);
        }
       
        private void MakeClientWebSocketOfAsyncStream(AsyncStream asyncStream, string appSessionName,
            ClientSecurityConfiguration securityConfiguration, Action<IWebSocketSession> onComplete, Action<Exception> onError, bool handleRedirect, bool dualMode)
        {
            // A new GUID in the 32-hex-digit "N" format is the key handed to the client handshake,
            // so each connection uses a different key.
            var secWebSocketKey = Guid.NewGuid().ToString("N");
            var uri = asyncStream.RemoteUri;
            var path = uri.AbsolutePath;
            var proxyPath = "/" + ProxySubpath.App.Subpath() + "/";
            // The search ignores case and runs before trimming and lowercasing; finding the proxy
            // segment anywhere means the path already names a session and is used unchanged apart
            // from case.
            var startIndex = path.IndexOf(proxyPath, StringComparison.OrdinalIgnoreCase);
            // Trailing slashes are trimmed only when the path does not end with the proxy segment,
            // so a path already ending in it keeps its final slash.
            if (!path.EndsWith(proxyPath, StringComparison.Ordinal))
            {
                path = path.TrimEnd('/');
            }
            path = path.ToLowerInvariant();
            // Example: path "/Service/" has no proxy segment, so it becomes "/service" and then
            // "/service" + proxy segment + the session name stripped of slashes, e.g. "my/" gives
            // "/service/<segment>/my".
            var withSession = startIndex == -1 ? path + proxyPath + appSessionName.Trim('/') : path;
            var queryParams = HttpUtility.ParseQueryString(uri.Query);
            // The caller's query string is kept, and reloadUri is set to the full original URI
            // only when the query has no reloadUri of its own.
            queryParams["reloadUri"] = queryParams["reloadUri"] ?? uri.OriginalString;
            withSession += queryParams.ToUrlEncodedQueryString();
            // The socket is created in client mode with an empty header container; the handshake
            // headers are assembled separately below.
            var webSocket = _newWebSocket(new WebSocketConfiguration(asyncStream, new HeaderContainer(), true, securityConfiguration.ParseConfig));
            var headerContainer = new HeaderContainer();
            var headersToInject = securityConfiguration.HeadersToInject;
            // Injected headers are copied first, so the session header and the cookie written
            // afterwards replace any injected header with the same key.
            foreach (var headerKey in headersToInject.HeaderKeys)
            {
                headerContainer[headerKey] = headersToInject[headerKey];
            }
            headerContainer["X-Garvovex-Session"] = appSessionName;
            if (securityConfiguration.CookieValue != null)
                headerContainer[HttpRequestHeader.Cookie.ToString()] = securityConfiguration.CookieValue;
            webSocket.ClientHandshake(secWebSocketKey, withSession, headerContainer, responseHeaders =>
                {
                    // When several Set-Cookie headers come back, only the last one is kept on the
                    // configuration.
                    if (responseHeaders.SetCookie.Any())
                    {
                        securityConfiguration.SetCookie = responseHeaders.SetCookie.Last();
                    }
                    // Without a cookie the proxy is expected to answer with an authentication
                    // message rather than accept the session; with a cookie the session is
                    // completed at once.
                    if (handleRedirect && securityConfiguration.CookieValue == null)
                    {
                        HandleFirstProxyMessage(webSocket, cai => {   
                                // This socket is closed with GoingAway before the redirect,
                                // because a new connection is opened to the Location URI.
                                webSocket.SendClose(WebSocketCloseCode.GoingAway);
                                HandleRedirect(cai, appSessionName, securityConfiguration, onComplete, onError, dualMode);
                            }, onError);
                    }
                    else
                    {
                        CompleteWithNewWss(onComplete, webSocket);
                    }
                }, onError);
        }

        /// <summary>
        /// Client sessions are created with null request headers, since this side has no incoming
        /// upgrade request.
        /// </summary>
        private void CompleteWithNewWss(Action<IWebSocketSession> onComplete, IWebSocket newWebSocket)
        {
            onComplete(_newWsSession(newWebSocket, null));
        }

        /// <summary>
        /// Reads a single frame and parses its text as JSON. An AuthenticationInformation method
        /// goes to onComplete. Any other method has the same text parsed again as a notification
        /// and reported through ProxyWebSocketException. Parse failures, and exceptions thrown
        /// inside onComplete, are caught and reported with the raw payload text.
        /// </summary>
        private void HandleFirstProxyMessage(IWebSocket newWebSocket, Action<ClientAuthenticationInformation> onComplete, Action<Exception> onError)
        {
            newWebSocket.Read(frame =>
            {
                var res = frame.PayloadString;
                try
                {
                    var clientLoginInformation = JsonConvert.DeserializeObject<ClientAuthenticationInformation>(res);

                    if (clientLoginInformation.Method == ClientMessageMethod.AuthenticationInformation)
                        onComplete(clientLoginInformation);
                    else
                        onError(new ProxyWebSocketException(JsonConvert.DeserializeObject<ClientNotification>(res)));
                }
                catch (Exception e)
                {
                    SendAuthEx(onError, res, e);
                }
            }, onError);
        }

        private void HandleRedirect(ClientAuthenticationInformation cai, string appSessionName, ClientSecurityConfiguration securityConfiguration, Action<IWebSocketSession> onComplete, Action<Exception> onError, bool dualMode)
        {
            // LoginUri must parse as an absolute URI; a missing or relative value ends the
            // redirect with an authentication error.
            if (cai.Method != ClientMessageMethod.AuthenticationInformation || !Uri.TryCreate(cai.LoginUri, UriKind.Absolute, out Uri uri))
            {
                SendAuthEx(onError, cai);
                return;
            }

            // The OR keeps the TLS versions already enabled and adds 1.1 and 1.2; the setting is
            // process-wide, so every later request in the process sees it.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            var hwr = _newRequestWrapper(uri);
            hwr.Method = "GET";
            hwr.UseDefaultCredentials = true;
            // Auto-redirect is off so the redirect's Location header can be read here instead of
            // being followed; default credentials apply unless a login credential is configured.
            hwr.AllowAutoRedirect = false;
            hwr.CertificateValidation = securityConfiguration.CertificateValidation;
            if (securityConfiguration.LoginCredential != null)
                hwr.Credentials = securityConfiguration.LoginCredential;
            
            hwr.BeginGetResponse((async) =>
            {
                try
                {
                    // A missing Location header makes the Uri constructor throw, which lands in
                    // onError. The reconnect passes handleRedirect false, so the new connection
                    // completes directly after its handshake.
                    var newUri = new Uri(hwr.EndGetResponseHeaders(async)["Location"]);
                    NewClientWebSocketAsync(newUri, appSessionName, securityConfiguration, onComplete, onError, false, dualMode);
                }
                catch (Exception e)
                {
                    onError.SafeInvoke(e);
                }
            }, hwr);
        }

        /// <summary>
        /// res is typed object so both the raw payload string and the parsed information object can
        /// be appended to the message through their string form.
        /// </summary>
        private void SendAuthEx(Action<Exception> onError, object res, Exception innerException = null)
        {
            onError.SafeInvoke(new JsonException("Correct authentication information wasn't sent from Proxy: " + res, innerException));
        }

        /// <summary>
        /// The socket is created in server mode from the parsed headers before validation. With no
        /// validator the upgrade is always accepted. On rejection the error response is sent, and
        /// the stream is closed whether or not that send succeeds. Neither onComplete nor onError
        /// is called in that case.
        /// </summary>
        private void MakeServerWebSocketOfAsyncStream(AsyncStream asyncStream, SecurityConfiguration securityConfiguration, Action<IServerWebSocketSession> onComplete,
            Action<Exception> onError, Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> webSocketUpgradeValidator = null)
        {
            var parseConfig = securityConfiguration.ParseConfig;
            _newHeaderParser(parseConfig).ParseRequestHeaders(asyncStream, requestHeaders =>
            {
                var validateResult = new WebSocketUpgradeValidatorResult() { Ok = true };

                var newWebSocket = _newWebSocket(new WebSocketConfiguration(asyncStream, requestHeaders, false, parseConfig));
                if (webSocketUpgradeValidator != null)
                {
                    validateResult = webSocketUpgradeValidator(requestHeaders);
                }
                if (validateResult.Ok)
                {
                    newWebSocket.SendHandshakeResponse(requestHeaders, () => onComplete(_newWsSession(newWebSocket, requestHeaders)), onError);
                }
                else
                {
                    newWebSocket.SendErrorResponse(requestHeaders, validateResult, () => asyncStream.Close(), ex => asyncStream.Close());
                }
            }, onError);
        }
    }
}
