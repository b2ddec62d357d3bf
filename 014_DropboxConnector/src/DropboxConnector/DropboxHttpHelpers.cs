/*
 * Holds a Dropbox credential that is either a refresh token or an access token, and sends POST
 * requests through the OAuth2 helper that matches it. A DropboxTokenHolder is built first and then
 * passed to MakePostRequest. MakePostRequest checks the refresh token first, then the access
 * token, and throws when neither is set.
 */
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;


namespace DropboxConnector
{
    
    public class DropboxTokenHolder 
    {
        public readonly string AccessToken;
        public readonly string RefreshToken;

        public DropboxTokenHolder(string refreshToken, string accessToken)
        {
            // Setting both tokens throws. Setting one or neither is accepted, so a holder with no
            // token can be built, but MakePostRequest will reject it later.
            if(!string.IsNullOrEmpty(refreshToken)&& !string.IsNullOrEmpty(accessToken))
            {
                throw new ArgumentException("Set either refreshToken or accessToken (or neither)");
            }

            RefreshToken = refreshToken;
            AccessToken = accessToken;
        }
    }


    public class DropboxOAuthHttpRequestMapper
    {
        private readonly IOAuth2APIHelper _httpHelperAccessToken;
        private readonly IOAuth2WithRefreshTokenAPIHelper _httpHelperRefreshToken;

        /// <summary>
        /// Both helpers are stored as given. On each call, only the one that matches the token kind
        /// is used.
        /// </summary>
        public DropboxOAuthHttpRequestMapper(IOAuth2WithRefreshTokenAPIHelper httpHelperRefreshToken, IOAuth2APIHelper httpHelperAccessToken)
        {
            _httpHelperRefreshToken = httpHelperRefreshToken;
            _httpHelperAccessToken = httpHelperAccessToken;
        }

        public IHttpHelperBasicResponse MakePostRequest(
            string url,
            DropboxTokenHolder token,
            object enclosedEntity,
            object state,
            RequestLoggingConfig callConfig,
            TrackingInfo trackingInfo)
        {
            //We should only get one of these based on if we are using PKCE or not
            if (!string.IsNullOrEmpty(token.RefreshToken))
            {
                return _httpHelperRefreshToken.MakeRequestWithRefreshToken(
                    eHTTPMethod.POST,
                    url,
                    token.RefreshToken,
                    enclosedEntity,
                    state,
                    callConfig,
                    trackingInfo);
            }

            // Reached only when the refresh token is null or empty, so a refresh token always
            // takes precedence.
            if (!string.IsNullOrEmpty(token.AccessToken))
            {
                return _httpHelperAccessToken.RequestWithAccessToken(
                    eHTTPMethod.POST,
                    url,
                    token.AccessToken,
                    enclosedEntity,
                    state,
                    callConfig,
                    trackingInfo);
            }

            throw new ArgumentException("No token found.");
        }

    }

}
