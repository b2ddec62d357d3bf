using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using SelneTro.Communication.Communication;

namespace SelneTro.JsonRpc
{
    /// <summary>
    /// Where the engine is and how to log in to it.
    /// </summary>
    public interface ILocation
    {
        string SessionCookie { get; }
        /// <summary>
        /// Settable, so the same location can point at another server.
        /// </summary>
        Uri ServerUri { get; set; }
        /// <summary>
        /// Cookies, headers and URL parameters the caller adds to each connection.
        /// </summary>
        Dictionary<string, string> CustomUserCookies { get; set; }
        Dictionary<string, string> CustomUserHeaders { get; set; }
        Dictionary<string, string> CustomUserUrlParameters { get; set; }
        string VirtualProxyPath { get; set; }

        /// <summary>
        /// Gives the container that carries the WebSocket session for the given session.
        /// </summary>
        IWebSocketSessionContainer GetWebSocketSessionContainer(ISession session);

        /// <summary>
        /// Each As... member picks how to authenticate. Certificates are validated unless
        /// certificateValidation is false.
        /// </summary>
        void AsDirectConnection(string userDirectory, string userId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);
        Task AsDirectConnectionAsync(string userDirectory, string userId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);
        /// <summary>
        /// This overload also passes a proxy session id and package id.
        /// </summary>
        Task AsDirectConnectionAsync(string userDirectory, string userId, string proxySessionId, string proxyPackageId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);
        /// <summary>
        /// Connects on port 4848 unless another port is given.
        /// </summary>
        void AsDirectConnectionToPersonalEdition(int port = 4848);
        Task AsDirectConnectionToPersonalEditionAsync();
        Task AsAnonymousUserViaProxyAsync(bool proxyUsesSsl = true, bool certificateValidation = true);
        /// <summary>
        /// Reuses a session given by its id and the name of the cookie header that carries it.
        /// </summary>
        Task AsExistingSessionViaProxyAsync(string sessionId, string cookieHeaderName, bool proxyUsesSsl = true, bool certificateValidation = true);
        Task AsNtlmUserViaProxyAsync(bool proxyUsesSsl = true, NetworkCredential loginCredentials = null, bool certificateValidation = true);
        Task AsStaticHeaderUserViaProxyAsync(string headerUserId, string headerAuthenticationHeaderName = null, bool proxyUsesSsl = true, bool certificateValidation = true);
        Task AsServiceAsync(SelneTroService service, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);
    }
}
