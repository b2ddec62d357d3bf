/*
 * Defines the host-supplied helper that sends HTTP requests carrying an OAuth2 access token. A
 * caller chooses where the token goes with SetAccessTokenMode and can adjust outgoing requests
 * through the ConfigureRequest event. It then calls a request method with the token, the URL and
 * tracking information, and gets back a basic response.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    public interface IOAuth2APIHelper
    {
        /// <summary>
        /// This is used to choose how the access token is added to each request
        /// </summary>
        /// <param name="accessTokenMode"></param>
        void SetAccessTokenMode(eOAuth2AccessTokenPlacement accessTokenMode, string parameterNameForUrl = "access_token");

        event EventHandler<HttpHelperBeforeRequestEventArgs> ConfigureRequest;

        /// <summary>
        /// Gives direct access to the plain IHttpHelper beneath this helper.
        /// </summary>
        IHttpHelper UnderlyingHttpHelper { get; }

        IHttpHelperBasicResponse GetWithAccessToken(string url, string accessToken, TrackingInfo trackingInfo);

        IHttpHelperBasicResponse RequestWithAccessToken(eHTTPMethod method, string url, string accessToken, object enclosedEntity, object state, TrackingInfo trackingInfo);

        /// <summary>
        /// Same as the overload above, plus a RequestLoggingConfig for this call.
        /// </summary>
        IHttpHelperBasicResponse RequestWithAccessToken(eHTTPMethod method, string url, string accessToken, object enclosedEntity, object state, RequestLoggingConfig callConfig, TrackingInfo trackingInfo);

        IHttpHelperBasicResponse RequestWithAccessToken(eHTTPMethod method, string url, string accessToken, TrackingInfo trackingInfo);
    }
}
