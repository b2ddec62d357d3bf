/*
 * Returns a page access token for an object id, fetched with a user access token and cached per
 * token-and-object pair through an injected caching service. A lookup asks the cache first. It
 * requests the object's access_token field only when nothing is cached or the cached token reports
 * it is about to expire, and then saves the new token. Failures to read or save the cache are only
 * logged as warnings, so a fresh token is still returned. An empty token from the API throws
 * APIConnectorException.
 */
using System;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    public class FacebookPageAccessTokenCache
    {
        readonly string _rootUrl;
        readonly IOAuth2APIHelper _oauth2APIHelper;
        readonly IOAuth2AccessTokenCachingService _tokenCachingService;
        readonly IQwcLogger _logger;

        private readonly object _lock = new object();

        public FacebookPageAccessTokenCache(
            string rootUrl,
            IOAuth2APIHelper oauth2ApiHelper,
            IOAuth2AccessTokenCachingService tokenCachingService,
            IQwcLogger logger)
        {
            _rootUrl = rootUrl;
            _oauth2APIHelper = oauth2ApiHelper;
            _tokenCachingService = tokenCachingService;
            _logger = logger;
        }

        private class PageAccessToken
        {
            public string access_token { get; set; }

            public string id { get; set; }
        }

        public string GetPageAccessToken(string accessToken, string objectId, string tableName)
        {
            // The lock covers the cache read, the HTTP request and the save, so concurrent callers
            // on this instance run one at a time, even for different objects.
            lock (_lock)
            {
                // Pairs the user token with the object, e.g. token abc and object 123 give
                // abc-123, so different user tokens never share a cached page token.
                var cacheKey = accessToken + "-" + objectId;

                CachedOAuth2AccessToken cachedToken = null;
                try
                {
                    cachedToken = _tokenCachingService.Get(cacheKey);
                }
                catch (Exception ex)
                {
                    _logger.Warn(this, ex, "Could not get page access token!");
                }

                cachedToken?.IsAboutToExpire();

                if (cachedToken == null || cachedToken.IsAboutToExpire())
                {
                    // Plain concatenation, so _rootUrl must end with a separator: root R/ and
                    // object 123 give R/123?fields=access_token.
                    var url = _rootUrl + objectId + "?fields=access_token";

                    var tracking = TrackingInfo.Operation(
                        operationName: "Get page access token");

                    var response = _oauth2APIHelper.RequestWithAccessToken(eHTTPMethod.GET, url, accessToken, tracking);

                    var resp = Json.FromJson<PageAccessToken>(response.ReadString(null));

                    if (string.IsNullOrEmpty(resp.access_token))
                    {
                        throw new APIConnectorException(
                            "Could not get page access token for objectId '" + objectId + "'. " +
                            "This is probably because you do not have permission to access this page.", this);
                    }

                    // Each fetched token gets a fixed lifetime of 55 minutes from now in local
                    // time; on a later call IsAboutToExpire decides when it is fetched again.
                    cachedToken = new CachedOAuth2AccessToken
                    {
                        AccessToken = resp.access_token,
                        Expires = DateTime.Now + TimeSpan.FromMinutes(55),
                        Notes = "FB page access token"
                    };

                    try
                    {
                        _tokenCachingService.Save(cacheKey, cachedToken);
                    }
                    catch (Exception ex3)
                    {
                        _logger.Warn(this, ex3, "Could not save page access token!");
                    }
                }

                return cachedToken.AccessToken;
            }
        }
    }
}
