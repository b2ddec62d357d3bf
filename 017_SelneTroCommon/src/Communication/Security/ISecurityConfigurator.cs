namespace SelneTro.Common.Communication.Security
{
	/// <summary>
	/// Builds security settings for the different ways of connecting to a service, directly or
	/// through the proxy.
	/// </summary>
	public interface ISecurityConfigurator
	{
		ClientSecurityConfiguration OpenAsService(SelneTroService service, bool extendedSecurityEnvironment = false);
	    ClientSecurityConfiguration OpenAsNtlmUserViaProxy(bool proxyUsesSsl = true);
        SecurityConfiguration ReceiveFromService();
		/// <summary>
		/// The user id is sent in a static header, by default named X-Garvovex-User, so the proxy
		/// must be set up to trust that header.
		/// </summary>
		ClientSecurityConfiguration OpenAsStaticHeaderUserViaProxy(string headerUserId, string headerAuthenticationHeaderName = "X-Garvovex-User", bool proxyUsesSsl = true);
		ClientSecurityConfiguration OpenDirectConnectionAs(string userDirectory, string userId, bool extendedSecurityEnvironment = false);
		/// <summary>
		/// This overload also carries the proxy session and package ids, tying the direct
		/// connection to an existing proxy session.
		/// </summary>
		ClientSecurityConfiguration OpenDirectConnectionAs(string userDirectory, string userId, string proxySessionId, string proxyPackageId, bool extendedSecurityEnvironment = false);
		ClientSecurityConfiguration OpenDirectConnectionToPersonalEdition();
		/// <summary>
		/// Reuses an existing proxy session by passing its id in the named header,
		/// X-Garvovex-Session by default.
		/// </summary>
		ClientSecurityConfiguration OpenAsExistingSessionViaProxy(string sessionId, bool useSsl = true, string cookieHeaderName = "X-Garvovex-Session");
	}
}
