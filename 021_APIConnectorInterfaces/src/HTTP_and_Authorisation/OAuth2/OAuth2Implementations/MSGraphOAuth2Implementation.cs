/*
 * Handles Microsoft identity platform sign-in for Microsoft Graph with PKCE. It builds the
 * authorize URL from fixed scopes and a per-call prompt value, then exchanges the returned code
 * plus verifier for tokens at the token endpoint. It then reads the user's id and principal name
 * from the Graph /me endpoint. RefreshAccessToken trades refresh tokens for new access tokens. All
 * endpoints use the common tenant, and each network call is reported to the usage tracker once it
 * returns.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Collections.Generic;
using System.Net;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations
{
    public class MSGraphOAuth2Implementation : IOAuth2ImplementationRefreshToken
    {
        private static readonly string _oAuthUrl = "https://login.microsoftonline.com/common/oauth2/v2.0/authorize";
        private static readonly string _oAuthTokenUrl = "https://login.microsoftonline.com/common/oauth2/v2.0/token";
        private static readonly string _oAuthUserDetailsUrl = "https://graph.microsoft.com/v1.0/me";
        private readonly string _redirectUrl = CONSTS.GARVOVEX_REDIRECT_URL_v3;
        private static readonly string CONTENT_TYPE__URLENCODED_FORM = "application/x-www-form-urlencoded";

        private readonly string _clientId;
        private readonly string _clientSecret;
        /// <summary>
        /// Invoked each time a login URL is built, so the prompt value can differ from one sign-in
        /// to the next.
        /// </summary>
        private readonly Func<ClientDetails> _getClientDetails;
        private readonly IAPIUsageTracker _apiTracker;
        private readonly IQwcLogger _logger;
        private readonly string _scopes;

        public MSGraphOAuth2Implementation(string clientId, string clientSecret, string scopes, Func<ClientDetails> getClientDetailsFunc, IAPIUsageTracker apiTracker, IQwcLogger logger)
        {
            _clientId = clientId;
            _clientSecret = clientSecret;
            _scopes = scopes;
            _getClientDetails = getClientDetailsFunc;
            _apiTracker = apiTracker;
            _logger = logger;
        }

        /// <summary>
        /// UsePkce tells callers to supply a code challenge and keep its verifier for
        /// ConvertCodeToToken. UsesRefreshToken is true because the class implements the refresh
        /// interface.
        /// </summary>
        public OAuth2MetaData GetMetaData() => new OAuth2MetaData
        {
            ClientID = _clientId,
            PreventEmbeddingTokenInRequestUrl = PreventEmbeddingTokenInRequestUrl,
            RedirectURL = _redirectUrl,
            UsesRefreshToken = this is IOAuth2ImplementationRefreshToken,
            UsePkce = true
        };

        public List<string> GetOAuthUrls() => new List<string>
        {
            _oAuthUrl,
            _oAuthTokenUrl,
            _oAuthUserDetailsUrl,
            _redirectUrl
        };


        /// <summary>
        /// Explicit interface implementation, so it can only be called through
        /// IOAuth2Implementation. code_challenge_method=S256 means the challenge must be the
        /// base64url SHA-256 of the verifier later passed to ConvertCodeToToken, as PKCE defines.
        /// </summary>
        OAuth2LoginScreenInfo IOAuth2Implementation.GetOAuthInfo(bool usePopup, string state, string codeChallengeForPkce)
        {
            string url = _oAuthUrl
                            + "?client_id=" + _clientId
                            + "&scope=" + _scopes
                            + "&response_type=code"
                            + "&redirect_uri=" + _redirectUrl
                            + "&state=" + state
                            + "&code_challenge=" + codeChallengeForPkce
                            + "&code_challenge_method=S256";

            var clientDetails = _getClientDetails.Invoke();
            var promptValue = clientDetails.PromptValue;

            // prompt is added only when the client details carry a value; null leaves the
            // authorization server's default behaviour.
            if (promptValue != null)
            {
                url += "&prompt=" + promptValue;
            }

            return new OAuth2LoginScreenInfo(usePopup, url);
        }

        public bool SupportsStateVerification => true;
        public bool HasTokenInRedirect => false;

        /// <summary>
        /// Posts the code and verifier as a form to the token endpoint, then uses the new access
        /// token to read /me. The result carries both tokens but no expiry; an expiry only comes
        /// back from RefreshAccessToken.
        /// </summary>
        public OAuth2Token ConvertCodeToToken(string code, string codeVerifierForPkce)
        {
            var parts = new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "redirect_uri", _redirectUrl },
                { "client_id", _clientId },
                { "scope", _scopes },
                { "client_secret", _clientSecret},
                { "code", code },
                { "code_verifier", codeVerifierForPkce}
            };

            DateTime start = DateTime.Now;
            string response = Helpers.Web.HttpWebRequestPost(_oAuthTokenUrl, Helpers.Web.GetHttpPostString(parts), CONTENT_TYPE__URLENCODED_FORM);
            _apiTracker.TrackAPICall(start, TrackingInfo.Operation("ConvertCodeToToken"));

            MSGraphAuthToken authToken = Helpers.Json.FromJson<MSGraphAuthToken>(response);

            string userDetails = GetUserInfo(authToken.access_token);

            MSGraphUserProfile userProfile = Helpers.Json.FromJson<MSGraphUserProfile>(userDetails);

            return new OAuth2Token
            {
                user_id = userProfile.id,
                ExtraInfoForUI = "User: " + userProfile.userPrincipalName,
                refresh_token = authToken.refresh_token,
                access_token = authToken.access_token
            };
        }

        /// <summary>
        /// Sends the token as a bearer header; ConvertCodeToToken passes the access token here
        /// despite the parameter name. Any exception is logged as a warning and rethrown as an
        /// APIConnectorException that carries only the original message.
        /// </summary>
        private string GetUserInfo(string refresh_token)
        {
            try
            {
                DateTime start = DateTime.Now;
                string response = Helpers.Web.HttpWebRequestGet(_oAuthUserDetailsUrl
                    , null
                    , (req) =>
                    {
                        req.Headers.Add("Authorization", "Bearer " + refresh_token);
                        req.Accept = "application/json";
                    });

                _apiTracker.TrackAPICall(start, TrackingInfo.Operation("GetUserInfo"));

                return response;
            }
            catch (Exception ex)
            {
                _logger.Warn(this, ex, "Error retrieving user information.");
                throw new APIConnectorException(ex.Message, this);
            }
        }

        /// <summary>
        /// Refresh grant sent without a scope parameter. The reply's new refresh token is returned
        /// alongside the new access token and its expiry in seconds.
        /// </summary>
        public OAuth2Token RefreshAccessToken(string refreshToken)
        {
            var parts = new Dictionary<string, string>
            {
                { "client_id", _clientId },
                { "redirect_uri", _redirectUrl },
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken},
                { "client_secret", _clientSecret}
            };

            DateTime start = DateTime.Now;
            string response = Helpers.Web.HttpWebRequestPost(_oAuthTokenUrl, Helpers.Web.GetHttpPostString(parts), CONTENT_TYPE__URLENCODED_FORM);
            _apiTracker.TrackAPICall(start, TrackingInfo.Operation("RefreshAccessToken"));

            MSGraphAuthToken authToken = Helpers.Json.FromJson<MSGraphAuthToken>(response);

            return new OAuth2Token
            {
                access_token = authToken.access_token,
                refresh_token = authToken.refresh_token,
                expires_in_seconds = authToken.expires_in
            };
        }

        public void OnOAuthFlowFinished() { }

        /// <summary>
        /// Empty: this implementation lists no URL parameters as sensitive.
        /// </summary>
        public string[] GetSensitiveUrlParams() => new string[] { };
        public void OnOAuthFlowStarting() { }

        public bool PreventEmbeddingTokenInRequestUrl => false;

        #region Model
        /// <summary>
        /// Private models whose property names match the JSON fields of the token and /me replies,
        /// used only for deserialization.
        /// </summary>
        private class MSGraphAuthToken
        {
            public string access_token { get; set; }
            public string refresh_token { get; set; }
            public int expires_in { get; set; }
        }

        private class MSGraphUserProfile
        {
            public string id { get; set; }
            public string userPrincipalName { get; set; }
        }

        /// <summary>
        /// Carries the optional prompt value read on each GetOAuthInfo call; null means no prompt
        /// parameter.
        /// </summary>
        public class ClientDetails
        {
            public readonly string PromptValue;

            public ClientDetails(string promptValue)
            {
                PromptValue = promptValue;
            }
        }
        #endregion
    }
}
