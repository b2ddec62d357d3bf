/*
 * Describes where a client connects and as whom. It holds a lazily resolved server address and a
 * security configuration that the As... methods build through the web socket factory's
 * configurator. Each As... method goes through OpenAsAsync, which replaces the stored
 * configuration and merges the custom cookies and headers into its injected headers. For the
 * via-proxy modes it also writes an Origin header derived from the address.
 * GetWebSocketSessionContainer passes the current configuration to a session container, so an
 * As... method is meant to run first; otherwise a default configuration is built on first use.
 * Disposing sends an HTTP DELETE carrying the session cookies to the server's user endpoint.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Security;

namespace SelneTro.JsonRpc
{
    public class Location : ILocation, IDisposable
    {
        /// <summary>
        /// Cache for ServerUri, filled on the first read from the delegate or by the setter; while
        /// it is set, the delegate is not called.
        /// </summary>
        private Uri _serverUriResolved;
        /// <summary>
        /// Reading this touches Security, so before any As... call it builds the default
        /// configuration.
        /// </summary>
        public string SessionCookie => Security.CookieValue;

        /// <summary>
        /// This writes into the current configuration's headers, and a later As... call assigns a
        /// new configuration object, so call this after opening.
        /// </summary>
        internal void SetOrigin(string origin)
        {
            Security.HeadersToInject["Origin"] = origin;
        }

        public static ILocation FromUri(Uri uri)
        {
            // The delegate returns the same instance every time, so the address is fixed when the
            // location is created.
            return new Location(() => uri);
        }

        public static ILocation FromUri(string uri)
        {
            return FromUri(new Uri(uri));
        }

        /// <summary>
        /// Deferred source of the server address; only the ServerUri getter invokes it, and only
        /// while the cache is empty.
        /// </summary>
        private readonly Func<Uri> _serverUri;

        internal Location(Func<Uri> serverUri)
        {
            if (serverUri == null)
            {
                throw new ArgumentNullException($"{nameof(serverUri)}", "Must specify server Uri");
            }

            _serverUri =  serverUri;
            // All three collections start empty rather than null, because OpenAsAsync enumerates
            // the cookie and header dictionaries without checking them.
            CustomUserCookies = new Dictionary<string, string>();
            CustomUserHeaders = new Dictionary<string, string>();
            CustomUserUrlParameters = new Dictionary<string, string>();
        }

        protected Location(Uri serverUri) : this(() => serverUri)
        {
        }

        /// <summary>
        /// Describe the location of the Garvovex Associative Engine.
        /// </summary>
        public Uri ServerUri
        {
            get
            {
                if (_serverUriResolved != null)
                {
                    return _serverUriResolved;
                }

                try
                {
                    return _serverUriResolved = _serverUri();
                }
                catch (Exception)
                {
                    return _serverUriResolved = new Uri("ws://127.0.0.1:4848/");
                }
            }
            // Assigning overrides the delegate from then on; assigning null makes the next read
            // consult the delegate again.
            set { _serverUriResolved = value; }
        }

        public Dictionary<string, string> CustomUserCookies { get; set; }
        public Dictionary<string, string> CustomUserHeaders { get; set; }
        public Dictionary<string, string> CustomUserUrlParameters { get; set; }

        /// <summary>
        /// Inserted between /qps and /user when Dispose builds the logout address; a null or empty
        /// value leaves it out.
        /// </summary>
        public string VirtualProxyPath { get; set; }

        private ClientSecurityConfiguration _security;

        private ClientSecurityConfiguration Security
        {
            // Lazily creates the default configuration the first time anything reads Security
            // before an As... method has assigned one.
            get { return _security ?? (_security = GetDefaultSecurityConfiguration()); }
            set { _security = value; }
        }

        private static ClientSecurityConfiguration GetDefaultSecurityConfiguration()
        {
            // Blocks the caller until the factory task completes, then opens an NTLM-via-proxy
            // configuration with true, null, true, in the same argument order
            // AsNtlmUserViaProxyAsync uses (proxyUsesSsl, credentials, certificate validation).
            return WebSocketFactory.GetWebSocketFactory().ConfigureAwait(false).GetAwaiter().GetResult().SecurityConfigurator.OpenAsNtlmUserViaProxy(true, null, true);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// _disposed is set even when disposing is false, so a second call does nothing; the logout
        /// request is sent only when a cookie value exists.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (Security?.CookieValue != null)
                    {
                        try
                        {
                            // Splits the cookie string into pairs at the first equals sign only,
                            // e.g. "a=1; b=x=y" yields cookies a=1 and b=x=y.
                            var cookies = Security.CookieValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Where(pair => !string.IsNullOrWhiteSpace(pair)).Select(pair => pair.Trim().Split(new[] { '=' }, 2)).Select(nameAndValue => new Cookie(nameAndValue[0], nameAndValue[1]));
                            // With VirtualProxyPath "/vp" the base ends in "/qps/vp" and the
                            // logout address built below ends in "/qps/vp/user".
                            var uriString = ServerUri?.ToString() + "/qps";
                            if (!string.IsNullOrEmpty(VirtualProxyPath))
                            {
                                uriString += VirtualProxyPath;
                            }
                            var logoutUri = new Uri(uriString + "/user");
                            // CreateHttpRequest turns a ws or wss address into http or https so
                            // the DELETE can be sent as a plain web request.
                            var request = CreateHttpRequest(logoutUri);

                            request.CookieContainer = new CookieContainer();
                            foreach (var cookie in cookies)
                            {
                                // Each cookie is scoped to the /qps base, which is a prefix of the
                                // logout path, so the container attaches them all to the DELETE.
                                request.CookieContainer.Add(new Uri(uriString), cookie);
                            }

                            request.Method = "DELETE";
                            // Network and HTTP failures surface as WebException and are swallowed
                            // so Dispose does not throw; any other exception propagates.
                            request.GetResponse();
                        }
                        catch (WebException)
                        {
                        }
                    }
                }
            }
            _disposed = true;
        }

        internal static HttpWebRequest CreateHttpRequest(Uri uri)
        {
            string scheme;
            switch (uri.Scheme)
            {
                case "ws":
                    scheme = Uri.UriSchemeHttp;
                    break;
                case "wss":
                    scheme = Uri.UriSchemeHttps;
                    break;
                default:
                    scheme = uri.Scheme;
                    break;
            }
            var uriBuilder = new UriBuilder(uri) { Scheme = scheme };

            return (HttpWebRequest)WebRequest.Create(uriBuilder.Uri);
        }

        private static async Task<ISecurityConfigurator> GetSecurityConfigurationAsync()
        {
            return (await WebSocketFactory.GetWebSocketFactory().ConfigureAwait(false)).SecurityConfigurator;
        }

        private async Task OpenAsAsync(Func<ISecurityConfigurator, ClientSecurityConfiguration> toOpen, bool adjustOrigin)
        {
            var securityConfigurator = await GetSecurityConfigurationAsync().ConfigureAwait(false);
            // Replaces any earlier configuration, so cookies and headers merged by a previous
            // As... call do not carry over.
            Security = toOpen(securityConfigurator);
            var cookieValue = Security.HeadersToInject["Cookie"];
            // The separator is dropped when there is no cookie yet or the value already ends in
            // ";", e.g. "s=1" plus {u: 2} gives "s=1;u=2".
            string cookieSeparatorPrefix = ";";

            if (cookieValue == null)
            {
                cookieSeparatorPrefix = "";
            }
            else if (cookieValue.EndsWith(";"))
            {
                cookieSeparatorPrefix = "";
            }

            foreach (var customUserCookie in CustomUserCookies)
            {
                Security.HeadersToInject["Cookie"] = Security.HeadersToInject["Cookie"] + cookieSeparatorPrefix + customUserCookie.Key + "=" + customUserCookie.Value;
                // Once one cookie has been appended, every later one needs a leading separator.
                cookieSeparatorPrefix = ";";
            }

            foreach (var customUserHeader in CustomUserHeaders)
            {
                // Custom headers are assigned by key after the cookie merge.
                Security.HeadersToInject[customUserHeader.Key] = customUserHeader.Value;
            }

            // Only the via-proxy methods pass true; the direct and service modes leave Origin
            // alone.
            if (adjustOrigin)
            {
                AdjustOrigin();
            }
        }

        private void AdjustOrigin()
        {
            var origin = string.Format(CultureInfo.InvariantCulture, "http{0}://{1}", (Security.SslConnection == SslConnection.Unsecure ? "" : "s"), ServerUri.Host);
            Security.HeadersToInject["Origin"] = origin;
        }

        public IWebSocketSessionContainer GetWebSocketSessionContainer(ISession session)
        {
            // Passes whatever configuration is current, which is the lazily built default if no
            // As... method has run.
            return new WebSocketSessionContainer(this, session, Security);
        }

        public Task AsDirectConnectionAsync(string userDirectory, string userId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenDirectConnectionAs(userDirectory, userId, extendedSecurityEnvironment, certificateValidation, certificateCollection), false);
        }

        public void AsDirectConnection(string userDirectory, string userId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            // Blocks until the asynchronous open finishes.
            AsDirectConnectionAsync(userDirectory, userId, extendedSecurityEnvironment, certificateValidation, certificateCollection).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Moves the server address to the given port of the desktop engine, then opens directly.
        /// </summary>
        public void AsDirectConnectionToPersonalEdition(int port = 4848)
        {
            ServerUri = new UriBuilder(ServerUri) { Port = port }.Uri;
            AsDirectConnectionToPersonalEditionAsync().GetAwaiter().GetResult();
        }

        public Task AsDirectConnectionToPersonalEditionAsync()
        {
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenDirectConnectionToPersonalEdition(), false);
        }

        public Task AsDirectConnectionAsync(string userDirectory, string userId, string proxySessionId, string proxyPackageId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            // This overload also forwards a proxy session id and package id to the configurator.
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenDirectConnectionAs(userDirectory, userId, proxySessionId, proxyPackageId, extendedSecurityEnvironment, certificateValidation, certificateCollection), false);
        }

        public Task AsAnonymousUserViaProxyAsync(bool proxyUsesSsl = true, bool certificateValidation = true)
        {
            // Via-proxy modes pass true so AdjustOrigin derives the Origin header from ServerUri.
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenAsAnonymousUserViaProxy(proxyUsesSsl, certificateValidation), true);
        }

        public Task AsExistingSessionViaProxyAsync(string sessionId, string cookieHeaderName, bool proxyUsesSsl = true, bool certificateValidation = true)
        {
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenAsExistingSessionViaProxy(sessionId, proxyUsesSsl, cookieHeaderName, certificateValidation), true);
        }

        public Task AsNtlmUserViaProxyAsync(bool proxyUsesSsl = true, NetworkCredential loginCredentials = null, bool certificateValidation = true)
        {
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenAsNtlmUserViaProxy(proxyUsesSsl, loginCredentials, certificateValidation), true);
        }

        public Task AsStaticHeaderUserViaProxyAsync(string headerUserId, string headerAuthenticationHeaderName = null, bool proxyUsesSsl = true, bool certificateValidation = true)
        {
            // Falls back to the X-Garvovex-User header when no header name is given.
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenAsStaticHeaderUserViaProxy(headerUserId, headerAuthenticationHeaderName ?? "X-Garvovex-User", proxyUsesSsl, certificateValidation), true);
        }

        public Task AsServiceAsync(SelneTroService service, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            // Service mode opens without adjusting Origin, like the direct connections.
            return OpenAsAsync(securityConfigurator => securityConfigurator.OpenAsService(service, extendedSecurityEnvironment, certificateValidation, certificateCollection), false);
        }
    }
}
