/*
 * Defines the OAuth2 helper variant whose requests take a refresh token where the base helper
 * takes an access token. GetCurrentToken maps a refresh token to a CachedOAuth2AccessToken, and
 * its forceRefresh flag defaults to false. The Get, Head, Delete and MakeRequest methods each take
 * the refresh token, the URL and tracking information.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    public interface IOAuth2WithRefreshTokenAPIHelper : IOAuth2APIHelper
    {
        CachedOAuth2AccessToken GetCurrentToken(string refresh_token, bool forceRefresh = false);

        IHttpHelperBasicResponse GetWithRefreshToken(string url, string refresh_token, TrackingInfo trackingInfo);

        IHttpHelperBasicResponse HeadWithRefreshToken(string url, string refresh_token, TrackingInfo trackingInfo);

        IHttpHelperBasicResponse DeleteWithRefreshToken(string url, string refresh_token, TrackingInfo trackingInfo);

        /// <summary>
        /// These overloads match RequestWithAccessToken's three shapes, with the refresh token in
        /// the access token's place.
        /// </summary>
        IHttpHelperBasicResponse MakeRequestWithRefreshToken(eHTTPMethod method, string url, string refresh_token, object enclosedEntity, object state, TrackingInfo trackingInfo);

        IHttpHelperBasicResponse MakeRequestWithRefreshToken(eHTTPMethod method, string url, string refresh_token, object enclosedEntity, object state, RequestLoggingConfig callConfig, TrackingInfo trackingInfo);

        IHttpHelperBasicResponse MakeRequestWithRefreshToken(eHTTPMethod method, string url, string refresh_token, TrackingInfo trackingInfo);

    }
}
