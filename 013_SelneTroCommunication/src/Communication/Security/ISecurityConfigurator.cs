namespace SelneTro.Communication.Communication.Security
{
    using System.Net;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Each Open method builds the client security settings for one way of connecting, and
    /// ReceiveFromService builds the settings for the listening side.
    /// </summary>
    public interface ISecurityConfigurator
    {
        /// <summary>
        /// Open connection as an internal service on the SelneTro platform
        /// </summary>
        /// <param name="service">SelneTroService</param>
        /// <param name="extendedSecurityEnvironment">
        /// Set to true to open extended SelneTro security platform (SenseServices/Platform+Proxy).
        /// Set to false to open admin security platform (SenseServices/Platform+Admin)
        /// </param>
        /// <param name="certificateValidation">Validate the certificate</param>
        /// <param name="certificateCollection">Collection of certificates to use for validation of the service</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenAsService(SelneTroService service, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);

        /// <summary>
        /// Open connection as a NTLM authenticated user through the internal proxy
        /// </summary>
        /// <param name="proxyUsesSsl">Does the proxy listen for connections over SSL</param>
        /// <param name="loginCredential">Login credentials</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenAsNtlmUserViaProxy(bool proxyUsesSsl = true, NetworkCredential loginCredential = null, bool certificateValidation = true);

        /// <summary>
        /// Is an incoming web socket secure, or treated unsecure
        /// </summary>
        /// <returns>Security context</returns>
        SecurityConfiguration ReceiveFromService();

        /// <summary>
        /// Open connection as a user, authenticated through the internal proxy with selected header authentication
        /// </summary>
        /// <param name="headerUserId">Header user Id</param>
        /// <param name="headerAuthenticationHeaderName">Header authentication header name</param>
        /// <param name="proxyUsesSsl">Does the proxy listen for connections over SSL</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenAsStaticHeaderUserViaProxy(string headerUserId, string headerAuthenticationHeaderName = "X-Garvovex-User", bool proxyUsesSsl = true, bool certificateValidation = true);

        /// <summary>
        /// Open directly as a user without authenticating this user through the proxy
        /// </summary>
        /// <param name="userDirectory">User directory name</param>
        /// <param name="userId">User Id</param>
        /// <param name="extendedSecurityEnvironment">
        /// Set to true to open extended SelneTro security platform (SenseServices/Platform+Proxy).
        /// Set to false to open admin security platform (SenseServices/Platform+Admin)
        /// </param>
        /// <param name="certificateValidation">Validate the certificate</param>
        /// <param name="certificateCollection">Collection of certificates to use for validation of the service</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenDirectConnectionAs(string userDirectory, string userId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);

        /// <summary>
        /// Open directly as a user with session and package ids without authenticating this user through the proxy
        /// </summary>
        /// <param name="userDirectory">User directory name</param>
        /// <param name="userId">User Id</param>
        /// <param name="extendedSecurityEnvironment">
        /// Set to true to open extended SelneTro security platform (SenseServices/Platform+Proxy).
        /// Set to false to open admin security platform (SenseServices/Platform+Admin)
        /// </param>
        /// <param name="certificateValidation">Validate the certificate</param>
        /// <param name="certificateCollection">Collection of certificates to use for validation of the service</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenDirectConnectionAs(string userDirectory, string userId, string proxySessionId, string proxyPackageId, bool extendedSecurityEnvironment = false, bool certificateValidation = true, X509Certificate2Collection certificateCollection = null);

        /// <summary>
        /// Open directly as the personal edition user without authenticating this user through the proxy
        /// </summary>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenDirectConnectionToPersonalEdition();

        /// <summary>
        /// Open connection using an existing logged in Session (Cookie)
        /// </summary>
        /// <param name="sessionId">ID of the Session</param>
        /// <param name="useSsl">Does the proxy listen for connections over SSL</param>
        /// <param name="cookieHeaderName">The session cookie name</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenAsExistingSessionViaProxy(string sessionId, bool useSsl = true, string cookieHeaderName = "X-Garvovex-Session", bool certificateValidation = true);

        /// <summary>
        /// Open connection as an anonymous user via the internal proxy
        /// </summary>
        /// <param name="proxyUsesSsl">Does the proxy listen for connections over SSL</param>
        /// <returns>Security Context</returns>
        ClientSecurityConfiguration OpenAsAnonymousUserViaProxy(bool proxyUsesSsl = true, bool certificateValidation = true);
    }
}
