/*
 * Drives the Microsoft identity platform authorization-code flow with PKCE against a configurable
 * authentication host. Scope and prompt are read at call time from a client-details delegate.
 * ConvertCodeToToken exchanges the code, then immediately refreshes with User.Read alone to get a
 * token that can read the Graph /me profile, retrying that read after growing delays. The token it
 * returns keeps the refresh token and user details but no access token, so access tokens come from
 * RefreshAccessToken. Request parameters are traced only after RemoveSensitive strips secrets,
 * refresh tokens, state and code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations
{
    public class MsOAuth2Helper
    {
        /// <summary>
        /// Only the host; the /common paths below are appended in the constructor, so a trailing
        /// slash on a replacement endpoint would produce a double slash.
        /// </summary>
        private static readonly string DefaultAuthenticationEndpoint = "https://login.microsoftonline.com";
        private static readonly string AuthUrl = "/common/oauth2/v2.0/authorize";
        private static readonly string TokenUrl = "/common/oauth2/v2.0/token";
        private static readonly string UserInfoUrl = "https://graph.microsoft.com/v1.0/me";
        
        private readonly string _oAuthUrl;
        private readonly string _oAuthTokenUrl;
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _redirectUrl;
        private readonly Func<MsOAuth2ClientDetails> _getClientDetails;
        private readonly IAPIUsageTracker _tracker;
        private readonly IQwcLogger _logger;

        private static readonly string UserReadScope = "User.Read";
        /// <summary>
        /// One GetUserInfo attempt per entry, each preceded by that sleep: the first try is
        /// immediate, then after 2 s and 8 s, so up to 10 s of waiting before the fallback profile.
        /// </summary>
        private static readonly int[] GetUserInfoDelaysInMs = {0, 2000, 8000};

        /// <summary>
        /// Names covering the access token, the refresh token and the secret; a new array is
        /// created on each read.
        /// </summary>
        public string[] SensitiveUrlParams => new[]
        {
            "access_token",
            "refresh_token",
            "client_secret"
        };

        /// <summary>
        /// Uses the default host and the shared redirect constant.
        /// </summary>
        public MsOAuth2Helper(string clientId, string clientSecret, Func<MsOAuth2ClientDetails> getClientDetails, IAPIUsageTracker tracker, IQwcLogger logger) : 
            this(DefaultAuthenticationEndpoint, clientId, clientSecret, CONSTS.GARVOVEX_REDIRECT_URL_v3, getClientDetails, tracker, logger)
        {
        }
        
        public MsOAuth2Helper(string authenticationEndpoint , string clientId, string clientSecret, string redirectUrl, Func<MsOAuth2ClientDetails> getClientDetails, IAPIUsageTracker tracker, IQwcLogger logger)
        {
            _oAuthUrl =  authenticationEndpoint + AuthUrl;
            _oAuthTokenUrl = authenticationEndpoint +  TokenUrl;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _redirectUrl = redirectUrl;
            _getClientDetails = getClientDetails;
            _tracker = tracker;
            _logger = logger;
        }

        public OAuth2MetaData GetMetaData(bool preventEmbeddingTokenInRequestUrl) => new OAuth2MetaData
        {
            ClientID = _clientId,
            PreventEmbeddingTokenInRequestUrl = preventEmbeddingTokenInRequestUrl,
            RedirectURL = _redirectUrl,
            UsesRefreshToken = true,
            UsePkce = true
        };

        public List<string> GetOAuthUrls() => new List<string>
        {
            _oAuthUrl,
            _oAuthTokenUrl,
            UserInfoUrl,
            _redirectUrl
        };

        /// <summary>
        /// Reads scope and prompt from the delegate on every call. The scope always gains
        /// User.Read, which the later /me read needs. Only the stripped parameter set is traced,
        /// while the full set goes into the returned URL.
        /// </summary>
        public OAuth2LoginScreenInfo GetOAuthInfo(bool usePopup, string state, string codeChallengeForPkce)
        {
            MsOAuth2ClientDetails clientDetails = _getClientDetails.Invoke();
            string promptValue = clientDetails.PromptValue;
            var parts = new Dictionary<string, string>
            {
                { "client_id", _clientId },
                { "scope", AddUserReadScope(clientDetails.Scope) },
                { "response_type", "code" },
                { "redirect_uri", _redirectUrl },
                { "state", state},
                { "code_challenge", codeChallengeForPkce},
                { "code_challenge_method", "S256"}
            };

            if (promptValue != null)
            {
                parts["prompt"] = promptValue;
            }

            _logger.Trace(this,"Auth URL: " + _oAuthUrl + "?" + BuildQuery(RemoveSensitive(parts)));

            string requestUrl = _oAuthUrl + "?" + BuildQuery(parts);
            return new OAuth2LoginScreenInfo(usePopup, requestUrl);
        }

        /// <summary>
        /// Appends User.Read with a space unless the string already contains it as a substring.
        /// "Mail.Read" becomes "Mail.Read User.Read", "User.ReadWrite" is kept as is, and null
        /// becomes " User.Read" because null concatenates as empty.
        /// </summary>
        private static string AddUserReadScope(string scopes)
        {
            if (scopes == null || !scopes.Contains(UserReadScope))
            {
                return scopes + " " + UserReadScope;
            }

            return scopes;
        }

        /// <summary>
        /// The public refresh uses the client-details scope current at call time.
        /// </summary>
        public OAuth2Token RefreshAccessToken(string refreshToken)
        {
            return RefreshAccessToken(refreshToken, _getClientDetails.Invoke().Scope);
        }

        /// <summary>
        /// Shared by the public refresh and by ConvertCodeToToken, which passes User.Read alone to
        /// get a token for the profile read.
        /// </summary>
        private OAuth2Token RefreshAccessToken(string refreshToken, string scope)
        {
            var parts = new Dictionary<string, string>
            {
                { "client_id", _clientId },
                { "grant_type", "refresh_token" },
                { "scope", scope },
                { "refresh_token", refreshToken },
                { "client_secret", _clientSecret }
            };

            _logger.Trace(this,"Refreshing token with: " + BuildQuery(RemoveSensitive(parts)));

            DateTime start = DateTime.Now;
            string response = Helpers.Web.HttpWebRequestPost(_oAuthTokenUrl, BuildQuery(parts), "application/x-www-form-urlencoded");
            _tracker.TrackAPICall(start, TrackingInfo.Operation("RefreshAccessToken"));
            TokenResponse tokenResponse = Helpers.Json.FromJson<TokenResponse>(response);

            return new OAuth2Token
            {
                access_token = tokenResponse.access_token,
                refresh_token = tokenResponse.refresh_token,
                expires_in_seconds = tokenResponse.expires_in
            };
        }

        /// <summary>
        /// Exchanges the code and PKCE verifier for tokens and traces the granted scopes, then
        /// spends one extra refresh to get a User.Read token for the profile read. The returned
        /// refresh_token is the one from the code exchange, not from that extra refresh, and no
        /// access token or expiry is set.
        /// </summary>
        public OAuth2Token ConvertCodeToToken(string code, string codeVerifierForPkce)
        {
            var parts = new Dictionary<string, string>
            {
                { "client_id", _clientId },
                { "scope", _getClientDetails.Invoke().Scope },
                { "code", code },
                { "redirect_uri", _redirectUrl },
                { "grant_type", "authorization_code" },
                { "client_secret", _clientSecret },
                { "code_verifier", codeVerifierForPkce}
            };

            _logger.Trace(this, "Converting code with: " + BuildQuery(RemoveSensitive(parts)));

            DateTime start = DateTime.Now;
            string response = Helpers.Web.HttpWebRequestPost(_oAuthTokenUrl, BuildQuery(parts), "application/x-www-form-urlencoded");
            _tracker.TrackAPICall(start, TrackingInfo.Operation("ConvertCodeToToken"));
            TokenResponse tokenResponse = Helpers.Json.FromJson<TokenResponse>(response);

            _logger.Trace(this, "MsOAuth2Helper completed OAuth flow with scopes '" + tokenResponse.scope + "'.");

            OAuth2Token refreshToken = RefreshAccessToken(tokenResponse.refresh_token, UserReadScope);
            // If every profile attempt fails, GetUserInfo returns placeholder values instead of
            // throwing, so sign-in still completes.
            MsGraphUserProfile userProfile = GetUserInfo(refreshToken.access_token);

            return new OAuth2Token
            {
                refresh_token = tokenResponse.refresh_token,
                user_id = userProfile.id,
                ExtraInfoForUI = "User: " + userProfile.userPrincipalName
            };
        }

        /// <summary>
        /// A failed request does not end the method: each exception is logged and the loop moves to
        /// the next delay, and after the last attempt a placeholder profile with id N/A is
        /// returned. The BadRequest case with the error code in its body differs only in its log
        /// line.
        /// </summary>
        private MsGraphUserProfile GetUserInfo(string accessToken)
        {
            string graphUserUrl = UserInfoUrl;
            int attempt = 0;

            foreach (int delay in GetUserInfoDelaysInMs)
            {
                attempt++;
                System.Threading.Thread.Sleep(delay);
                
                try
                {
                    DateTime start = DateTime.Now;
                    string response = Helpers.Web.HttpWebRequestGet(graphUserUrl, null, req =>
                    {
                        req.Headers.Add("Authorization", "Bearer " + accessToken);
                        req.Accept = "application/json";
                    });
                    _tracker.TrackAPICall(start, TrackingInfo.Operation("GetUserInfo"));
                    MsGraphUserProfile userProfile = Helpers.Json.FromJson<MsGraphUserProfile>(response);
                    return userProfile;
                }
                catch (Exception e)
                {
                    WebExceptionDetails webExceptionDetails = WebExceptionDetails.FindAndParseWebException(e);
                    if (webExceptionDetails != null && webExceptionDetails.HttpStatusCode == HttpStatusCode.BadRequest && webExceptionDetails.ResponseBody != null && webExceptionDetails.ResponseBody.Contains("AADSTS65001")) //not using a const for this string as any change in MS error codes will make it defunct
                    {
                        _logger.Warn(this, $"Could not get user info (on attempt {attempt})");
                        continue;
                    }
                    
                    _logger.Warn(this, $"Could not get user info ({e.Message} on attempt {attempt})");
                }
            }
            
            return new MsGraphUserProfile
            {
                id = "N/A",
                userPrincipalName = "Error getting user info!"
            };
        }

        /// <summary>
        /// Filters out keys containing secret or refresh_token and keys exactly equal to state or
        /// code, so keys such as code_challenge stay in the traced text. Returns a new dictionary
        /// and leaves the one sent on the wire unchanged.
        /// </summary>
        private static Dictionary<string, string> RemoveSensitive(Dictionary<string, string> parts)
        {
            return parts
                .Where(a => !a.Key.Contains("secret"))
                .Where(a => !a.Key.Contains("refresh_token"))
                .Where(a => a.Key != "state")
                .Where(a => a.Key != "code")
                .ToDictionary(a => a.Key, b => b.Value);
        }

        /// <summary>
        /// URL-encodes each value but not its key and joins the pairs with the &amp; passed to
        /// EXT_Join; used both for request bodies and for traced text.
        /// </summary>
        private static string BuildQuery(Dictionary<string, string> parts) => (from a in parts select a.Key + "=" + Helpers.Web.UrlEncode(a.Value)).EXT_Join("&");

        /// <summary>
        /// Fields of the /me reply used for user_id and the display text.
        /// </summary>
        private class MsGraphUserProfile
        {
            public string id { get; set; } // "abcdefg-1234-qwert-zxcvb-1234567890"
            public string userPrincipalName { get; set; } //"person@example.com"
        }
        
        /// <summary>
        /// Token endpoint reply; scope is read only for the trace line after the code exchange.
        /// </summary>
        private class TokenResponse
        {
            public string access_token { get; set; }
            public string refresh_token { get; set; }
            public int expires_in { get; set; }
            public string scope { get; set; }
        }
    }
}
