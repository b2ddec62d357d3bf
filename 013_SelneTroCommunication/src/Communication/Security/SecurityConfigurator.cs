/*
 * Creates ClientSecurityConfiguration objects for each supported way of connecting. A client can
 * connect directly as a user or service account with injected user and security headers, directly
 * to a personal edition without SSL, or through the proxy. Proxy connections carry Origin and
 * User-Agent headers and can add a static header user, a session cookie or a login credential. The
 * constructor resolves the proxy origin host, its first IP address and an OS family once, and
 * every method then shares these values. All proxy variants build on ViaProxy and then adjust the
 * configuration it returns.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Communication.Communication.WebSocketProtocol;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Communication.Communication.Security
{
    public class SecurityConfigurator : ISecurityConfigurator
    {
        /// <summary>
        /// Holds one of the three OS family names, or "Unknown".
        /// </summary>
        private readonly string _myOs;
        private readonly string _myIp;
        private readonly string _originHostViaProxy;
        /// <summary>
        /// Checked in order, and the first name contained in the environment string wins.
        /// </summary>
        private static readonly string[] _osVersions = new[] { "Windows", "Mac OS X", "Linux" };

        public SecurityConfigurator(IEnvironmentWrapper environment, IDnsHandler dnsHandler)
        {
            if (environment == null) throw new ArgumentNullException(nameof(environment));
            if (dnsHandler == null) throw new ArgumentNullException(nameof(dnsHandler));

            // The host name serves both as the Origin for proxy connections and as the source of
            // the IP address sent in the security header.
            _originHostViaProxy = dnsHandler.FindDnsMachineForLocalhost();

            var entry = dnsHandler.GetHostEntry(_originHostViaProxy);
            // A null entry or a null address list leaves _myIp null, and Sec then drops the IP
            // fragment.
            var address = entry?.AddressList == null ? null : entry.AddressList.FirstOrDefault();

            _myIp = address?.ToString();
            _myOs = environment.OsVersionString;
            // Contains is case-sensitive, so "Microsoft Windows NT 10.0" maps to "Windows", while
            // a string containing only "linux" maps to "Unknown".
            _myOs = _osVersions.FirstOrDefault(_myOs.Contains) ?? "Unknown";
        }

        public ClientSecurityConfiguration OpenAsAnonymousUserViaProxy(bool proxyUsesSsl = true, bool certificateValidation = true)
        {
            // An anonymous connection neither follows redirects nor carries a credential.
            return ViaProxy(proxyUsesSsl, false, null, certificateValidation);
        }

        public ClientSecurityConfiguration OpenDirectConnectionToPersonalEdition()
        {
            var headers = new HttpRequestHeaders();
            // Passes no headers, no SSL, a direct WebSocket route, no credential, certificate
            // validation on and no certificate collection.
            return new ClientSecurityConfiguration(headers, SslConnection.NoSsl, WebSocketRoute.Direct, null, true, null);
        }

        public ClientSecurityConfiguration OpenDirectConnectionAs(string userDirectory, string userId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            var injectHeaders = new HttpRequestHeaders();

            // The directory is upper-cased and the user id lower-cased, so "dir" and "User1"
            // become "DIR" and "user1".
            SecurityHeaderHelper.SetUser(injectHeaders, userDirectory.ToUpperInvariant(), userId.ToLowerInvariant());
            // Passes no subpath and no explicit context, so no Context fragment is written;
            // without the extended environment, the header starts at SecureRequest=true.
            SecurityHeaderHelper.SetSecurity(injectHeaders, true, null, ProxyRequestType.WebSockets, extendedSecurityEnvironment ? new ClientEnvironmentParameters("Default", _myOs, null, _myIp) : null);

            return new ClientSecurityConfiguration(injectHeaders, SslConnection.FullSsl, WebSocketRoute.Direct, null, certificateValidation, certificateCollection);
        }

        public ClientSecurityConfiguration OpenDirectConnectionAs(string userDirectory, string userId, string proxySessionId, string proxyPackageId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            // The session and trace headers are set first; SetUser is called without a session id
            // afterwards, so it does not touch the ProxySession value.
            var injectHeaders = new HttpRequestHeaders
            {
                ["X-Garvovex-ProxySession"] = proxySessionId,
                ["X-Garvovex-Trace"] = proxyPackageId + ":::"
            };

            SecurityHeaderHelper.SetUser(injectHeaders, userDirectory.ToUpperInvariant(), userId.ToLowerInvariant());
            SecurityHeaderHelper.SetSecurity(injectHeaders, true, null, ProxyRequestType.WebSockets, extendedSecurityEnvironment ? new ClientEnvironmentParameters("Default", _myOs, null, _myIp) : null);

            return new ClientSecurityConfiguration(injectHeaders, SslConnection.FullSsl, WebSocketRoute.Direct, null, certificateValidation, certificateCollection);
        }

        public ClientSecurityConfiguration OpenAsService(SelneTroService service, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null)
        {
            // Service accounts connect as a user in the INTERNAL directory, with the id taken from
            // CommunicationConstants.
            return OpenDirectConnectionAs("INTERNAL", CommunicationConstants.GetServiceAccountUserId(service), extendedSecurityEnvironment, certificateValidation, certificateCollection);
        }

        private ClientSecurityConfiguration ViaProxy(bool proxyUsesSsl, bool handleRedirect, NetworkCredential loginCredential = null, bool certificateValidation = true)
        {
            var origin = proxyUsesSsl ? "https://" + _originHostViaProxy : "http://" + _originHostViaProxy;

            // With OS family "Windows", the User-Agent becomes "NoBrowser Windows".
            var injectHeaders = new HttpRequestHeaders
            {
                ["User-Agent"] = "NoBrowser " + _myOs,
                ["Origin"] = origin
            };

            // Of the callers, only the NTLM variant passes handleRedirect as true.
            return new ClientSecurityConfiguration(
                injectHeaders,
                proxyUsesSsl ? SslConnection.FullSsl : SslConnection.NoSsl,
                handleRedirect ? WebSocketRoute.FollowRedirect : WebSocketRoute.DontFollowRedirect,
                loginCredential,
                certificateValidation,
                null
                );
        }

        public ClientSecurityConfiguration OpenAsNtlmUserViaProxy(bool proxyUsesSsl = true, NetworkCredential loginCredential = null, bool certificateValidation = true)
        {
            // NTLM login requires following the proxy's redirects, and the credential is optional.
            return ViaProxy(proxyUsesSsl, true, loginCredential, certificateValidation);
        }

        public ClientSecurityConfiguration OpenAsStaticHeaderUserViaProxy(string headerUserId, string headerAuthenticationHeaderName = "X-Garvovex-User", bool proxyUsesSsl = true, bool certificateValidation = true)
        {
            // A blank user id, or one containing a backslash, is rejected before any configuration
            // is built.
            if (string.IsNullOrWhiteSpace(headerUserId) || headerUserId.Contains(@"\"))
            {
                throw new ArgumentException($"Illegal user id: {headerUserId}", nameof(headerUserId));
            }

            if (string.IsNullOrEmpty(headerAuthenticationHeaderName))
            {
                throw new ArgumentException($"Illegal authenticationHeaderName: {headerAuthenticationHeaderName}", nameof(headerAuthenticationHeaderName));
            }

            // The user header is written after ViaProxy, next to User-Agent and Origin; a header
            // name equal to one of those would replace it.
            var clientSecurityConfiguration = ViaProxy(proxyUsesSsl, false, null, certificateValidation);

            clientSecurityConfiguration.HeadersToInject[headerAuthenticationHeaderName] = headerUserId;
            return clientSecurityConfiguration;
        }

        public ClientSecurityConfiguration OpenAsExistingSessionViaProxy(string sessionId, bool useSsl = true, string cookieHeaderName = "X-Garvovex-Session", bool certificateValidation = true)
        {
            // The session id must contain non-whitespace text, whereas the cookie name only has to
            // be non-empty.
            if (string.IsNullOrWhiteSpace(sessionId))
            {
                throw new ArgumentException("<sessionId> may not be <null>, empty or be a string of whitespaces", nameof(sessionId));
            }

            if (string.IsNullOrEmpty(cookieHeaderName))
            {
                throw new ArgumentException("<cookieHeaderName> may not be <null> or empty", nameof(cookieHeaderName));
            }

            var clientSecurityConfiguration = ViaProxy(useSsl, false, null, certificateValidation);

            // The session is passed as a cookie string in the form name=value, for example
            // "X-Garvovex-Session=abc".
            clientSecurityConfiguration.SetCookie = cookieHeaderName + "=" + sessionId;
            return clientSecurityConfiguration;
        }

        public SecurityConfiguration ReceiveFromService()
        {
            // Server-side receiving uses empty response headers and full SSL.
            return new SecurityConfiguration(new HttpResponseHeaders(), SslConnection.FullSsl);
        }
    }
}
