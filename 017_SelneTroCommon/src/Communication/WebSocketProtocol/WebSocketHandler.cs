/*
 * Sets up websocket sessions over TCP for both sides. A client connects, negotiates the stream,
 * then runs the handshake on a path built from the remote URI and session name. If asked to, it
 * reads the proxy's first message and may be sent once to a login URI before reconnecting to the
 * Location it returns. A server accepts a TCP client, negotiates the stream and parses the request
 * headers. It then runs an optional validator before it sends either the handshake response or an
 * error response. Each step hands its result to the next through callbacks, and any failure goes
 * to onError.
 */
using System;
using System.Net.Sockets;
using System.Web;
using Newtonsoft.Json;
using SelneTro.Common.Communication.Header;
using SelneTro.Common.Communication.Proxy;
using SelneTro.Common.Communication.Security;
using SelneTro.Common.Communication.Tcp;
using SelneTro.Common.Security;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
    internal sealed class WebSocketHandler : IWebSocketHandler
    {
        /// <summary>
        /// Each Func field builds a new object per call, so each connection gets its own header
        /// parser, request wrapper, websocket and session.
        /// </summary>
        private readonly ITcpClientWrapperFactory<ITcpClientWrapper> _tcpClientFactory;
        private readonly Func<ParseHeaderConfig, IHeaderParser> _newHeaderParser;
        private readonly IStreamFactory _streamFactory;
        private readonly ISecuritySetup _securitySetup;
        private readonly Func<Uri, IWebRequestWrapper> _newRequestWrapper;
        private readonly Func<WebSocketConfiguration, IWebSocket> _newWebSocket;
        private readonly Func<IWebSocket, IHttpRequestHeaders, IServerWebSocketSession> _newWsSession;

        /// <summary>
        /// Each dependency is checked in order, and the first null one throws ArgumentNullException
        /// naming that parameter before any field is set.
        /// </summary>
        public WebSocketHandler(
            ITcpClientWrapperFactory<ITcpClientWrapper> tcpClientFactory,
            Func<ParseHeaderConfig, IHeaderParser> newHeaderParser,
            IStreamFactory streamFactory,
            ISecuritySetup securitySetup,
            Func<Uri, IWebRequestWrapper> newRequestWrapper,
            Func<WebSocketConfiguration, IWebSocket> newWebSocket,
            Func<IWebSocket, IHttpRequestHeaders, IServerWebSocketSession> newWsSession)
        {
            if (tcpClientFactory == null)
            {
                throw new ArgumentNullException(nameof(tcpClientFactory));
            }

            if (newHeaderParser == null)
            {
                throw new ArgumentNullException(nameof(newHeaderParser));
            }

            if (streamFactory == null)
            {
                throw new ArgumentNullException(nameof(streamFactory));
            }

            if (securitySetup == null)
            {
                throw new ArgumentNullException(nameof(securitySetup));
            }

            if (newRequestWrapper == null)
            {
                throw new ArgumentNullException(nameof(newRequestWrapper));
            }

            if (newWebSocket == null)
            {
                throw new ArgumentNullException(nameof(newWebSocket));
            }

            if (newWsSession == null)
            {
                throw new ArgumentNullException(nameof(newWsSession));
            }

            _tcpClientFactory = tcpClientFactory;
            _newHeaderParser = newHeaderParser;
            _streamFactory = streamFactory;
            _securitySetup = securitySetup;
            _newRequestWrapper = newRequestWrapper;
            _newWebSocket = newWebSocket;
            _newWsSession = newWsSession;
        }

        public void NewClientWebSocketAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError)
        {
            // Proxy redirect handling runs only when the configuration asks for it and no cookie
            // is set yet. A connection that already carries a cookie goes straight to a session.
            NewClientWebSocketAsync(remoteUri, appSessionName, clientSecurityConfiguration, onComplete, onError,
                clientSecurityConfiguration.HandleRedirect && clientSecurityConfiguration.CookieValue == null);
        }

        public void IncomingServerWebSocketAsync(TcpListener listener, SecurityConfiguration securityConfiguration,
            Action<IServerWebSocketSession> onComplete, Action<Exception> onError,
            Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> webSocketUpgradeValidator = null)
        {
            var sslConnection = securityConfiguration.SslConnection;

            _tcpClientFactory.AcceptTcpClient(listener, client =>
            {
                // The certificate is fetched only when SSL is in use. With
                // SslConnection.NotImplemented a null certificate is passed and ServiceContainer
                // is not touched.
                _streamFactory.NegotiateAsServer(client,
                    sslConnection == SslConnection.NotImplemented
                        ? null
                        : _securitySetup.ServiceContainer.Certificate.MicrosoftCertificate,
                    sslConnection,
                    asyncStream => { MakeServerWebSocketOfAsyncStream(asyncStream, securityConfiguration, onComplete, onError, webSocketUpgradeValidator); },
                    onError);
            }, onError);
        }

        /// <summary>
        /// The handleRedirect flag is passed in explicitly. The reconnect made by HandleRedirect
        /// passes false, so a connection follows the login redirect at most once.
        /// </summary>
        private void NewClientWebSocketAsync(Uri remoteUri, string appSessionName, ClientSecurityConfiguration clientSecurityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError, bool handleRedirect)
        {
            _tcpClientFactory.NewAndConnectedTcpClient(remoteUri, client =>
            {
                _streamFactory.NegotiateAsClient(client, remoteUri, clientSecurityConfiguration.SslConnection,
                    asyncStream => { MakeClientWebSocketOfAsyncStream(asyncStream, appSessionName, clientSecurityConfiguration, onComplete, onError, handleRedirect); },
                    onError);
            }, onError);
        }

        private void MakeClientWebSocketOfAsyncStream(AsyncStream asyncStream, string appSessionName, ClientSecurityConfiguration securityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError, bool handleRedirect)
        {
            // A new GUID string is the handshake key for every attempt, including the reconnect
            // after a redirect.
            string key = Guid.NewGuid().ToString();

            Uri uri = asyncStream.RemoteUri;

            string url = uri.AbsolutePath;
            string appUrl = "/" + ProxySubpath.App.Subpath() + "/";

            // Suppose the app subpath were "app" and the path "/Base/". No "/app/" is found, the
            // path is trimmed to "/Base" and lowercased to "/base", and the result is "/base/app/"
            // plus the session name with its slashes trimmed. A path that already contains "/app/"
            // (matched case-insensitively) is used as it stands, only lowercased.
            int subpathIndex = url.IndexOf(appUrl, StringComparison.OrdinalIgnoreCase);
            if (!url.EndsWith(appUrl, StringComparison.Ordinal))
            {
                url = url.TrimEnd('/');
            }
            // Lowercasing happens before the session name is appended. An appended name therefore
            // keeps its case, while a name already in the path is lowercased with it.
            url = url.ToLowerInvariant();
            string uriPath = subpathIndex == -1 ? url + appUrl + appSessionName.Trim('/') : url;

            var queryParams = HttpUtility.ParseQueryString(uri.Query);
            // Existing query parameters are kept, and any incoming reloadUri is overwritten with
            // the full original URI.
            queryParams["reloadUri"] = uri.OriginalString;

            uriPath = uriPath + queryParams.ToUrlEncodedQueryString();

            // The websocket starts with empty headers. The third argument is true here and false
            // on the server path.
            var webSocket = _newWebSocket(new WebSocketConfiguration(asyncStream, new HeaderContainer(), true,
                securityConfiguration.ParseConfig));

            var headers = new HeaderContainer();

            var headersToInject = securityConfiguration.HeadersToInject;

            // Injected headers are copied first, so the session header and Cookie set below
            // replace any injected values with the same names.
            foreach (var key1 in headersToInject.HeaderKeys)
            {
                headers[key1] = headersToInject[key1];
            }

            headers["X-Garvovex-Session"] = appSessionName;

            if (securityConfiguration.CookieValue != null)
            {
                headers["Cookie"]  = securityConfiguration.CookieValue;
            }

            webSocket.ClientHandshake(key, uriPath, headers, responseHeaders =>
            {
                // The Set-Cookie value is stored on the shared configuration object, which the
                // redirected connection reuses.
                if(responseHeaders.ContainsKey("Set-Cookie"))
                {
                    securityConfiguration.SetCookie = responseHeaders["Set-Cookie"];
                }

                if(handleRedirect)
                {
                    HandleFirstProxyMessage(webSocket,
                        cai =>
                        {
                            // The first socket is closed with GoingAway before the login request
                            // starts, because the session will come from the reconnect instead.
                            webSocket.SendClose(WebSocketCloseCode.GoingAway);
                            HandleRedirect(cai, appSessionName, securityConfiguration, onComplete, onError);
                        },
                        ex =>
                        {
                            // When the first proxy message fails, the stream is closed and no
                            // session is created.
                            asyncStream.Close();
                            onError(ex);
                        });
                }
                else
                {
                    CompleteWithNewWss(onComplete, webSocket);
                }

            }, onError);
        }

        /// <summary>
        /// Client sessions get null request headers, while server sessions get the parsed ones.
        /// </summary>
        private void CompleteWithNewWss(Action<IWebSocketSession> onComplete, IWebSocket newWebSocket)
        {
            onComplete(_newWsSession(newWebSocket, null));
        }

        /// <summary>
        /// Reads exactly one frame. If its JSON is authentication information it goes to
        /// onComplete. Any other JSON is read again as a notification and wrapped in
        /// ProxyWebSocketException.
        /// </summary>
        private void HandleFirstProxyMessage(IWebSocket newWebSocket, Action<ClientAuthenticationInformation> onComplete, Action<Exception> onError)
        {
            newWebSocket.Read(frame =>
            {
                var res = frame.PayloadString;
                try
                {
                    // A payload of JSON null yields a null object, so the Method check throws and
                    // the catch reports it as an authentication error. Exceptions thrown by
                    // onComplete also land in that catch.
                    var cai = JsonConvert.DeserializeObject<ClientAuthenticationInformation>(res);

                    if(cai.Method == ClientMessageMethod.AuthenticationInformation)
                    {
                        onComplete(cai);
                    }
                    else
                    {
                        onError(new ProxyWebSocketException(JsonConvert.DeserializeObject<ClientNotification>(res)));
                    }
                }
                catch(Exception e)
                {
                    SendAuthEx(onError, res, e);
                }
            }, onError);
        }

        private void HandleRedirect(ClientAuthenticationInformation cai, string appSessionName, ClientSecurityConfiguration securityConfiguration,
            Action<IWebSocketSession> onComplete, Action<Exception> onError)
        {
            Uri loginUri;
            // A non-absolute or unparsable LoginUri is reported through SendAuthEx with the object
            // itself, and no request is made.
            if(cai.Method != ClientMessageMethod.AuthenticationInformation || !Uri.TryCreate(cai.LoginUri, UriKind.Absolute, out loginUri))
            {
                SendAuthEx(onError, cai);
                return;
            }

            var hwr = _newRequestWrapper(loginUri);
            hwr.Method = "GET";
            hwr.UseDefaultCredentials = true;
            // Auto-redirect is off so the response headers, including Location, can be read
            // directly. The request sends the process's default credentials.
            hwr.AllowAutoRedirect = false;
            hwr.BeginGetResponse(async =>
            {
                try
                {
                    var header = hwr.EndGetResponseHeaders(async);
                    // A missing or relative Location throws here and goes to onError, as does any
                    // failure from EndGetResponseHeaders.
                    var newUri = new Uri(header["Location"]);

                    // Reconnects to the returned Location with redirect handling off and the same
                    // configuration, cookie included.
                    NewClientWebSocketAsync(newUri, appSessionName, securityConfiguration, onComplete, onError, false);
                }
                catch(Exception e)
                {
                    onError.SafeInvoke(e);
                }
            }, hwr);
        }

        /// <summary>
        /// The message includes the raw payload or object. innerException is null when no exception
        /// caused the failure.
        /// </summary>
        private void SendAuthEx(Action<Exception> onError, object res, Exception innerException = null)
        {
            onError.SafeInvoke(new JsonException("Correct authentication information wasn't sent from Proxy: " + res, innerException));
        }

        private void MakeServerWebSocketOfAsyncStream(AsyncStream asyncStream, SecurityConfiguration securityConfiguration,
            Action<IServerWebSocketSession> onComplete, Action<Exception> onError,
            Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> webSocketUpgradeValidator = null)
        {
            // The same parse configuration is used both for reading the request headers and for
            // the new websocket.
            var config = securityConfiguration.ParseConfig;

            //Read the handshake.
            _newHeaderParser(config).ParseRequestHeaders(asyncStream, requestHeaders =>
            {
                // Without a validator every upgrade is accepted.
                var result = new WebSocketUpgradeValidatorResult
                {
                    Ok = true,
                };

                // The websocket is built before validation, so a rejected request can still
                // receive an error response through it.
                var newWebSocket = _newWebSocket(new WebSocketConfiguration(asyncStream, requestHeaders, false, config));

                if (webSocketUpgradeValidator != null)
                {
                    result = webSocketUpgradeValidator(requestHeaders);
                }

                if (result.Ok)
                {
                    newWebSocket.SendHandshakeResponse(requestHeaders, () =>
                    {
                        // onComplete runs only after the handshake response has been sent.
                        onComplete(_newWsSession(newWebSocket, requestHeaders));
                    }, onError);
                }
                else
                {
                    // A rejected upgrade closes the stream whether sending the error response
                    // succeeds or fails. Neither onComplete nor onError is called, so the caller
                    // is not told.
                    newWebSocket.SendErrorResponse(requestHeaders, result, asyncStream.Close, ex =>
                    {
                        asyncStream.Close();
                    });
                }
            }, onError);
        }
    }
}
