/*
 * Implements the Dropbox side of an OAuth2 authorization-code flow in one of two modes: PKCE,
 * which needs only a client id, or client secret. The factory method used to build the instance
 * picks the mode. GetOAuthInfo builds the login URL. ConvertCodeToToken trades the returned code
 * for tokens at the token endpoint and looks up the account email. RefreshAccessToken trades a
 * refresh token for a fresh access token. Every outbound call is timed and reported to the shared
 * usage tracker, and _usePkce and _clientSecret, fixed at construction, decide which parameters
 * each request carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace DropboxConnector
{
    public class DropboxOAuth2: IOAuth2ImplementationRefreshToken
    {
        #region OAuth stuff
        private static readonly string _oAuthUrl = "https://www.dropbox.com/oauth2/authorize";
        private static readonly string _oAuthTokenUrl = "https://api.dropbox.com/oauth2/token";
        
        /// <summary>
        /// Shape of the token endpoint's JSON. The property names match the response fields so
        /// Json.FromJson can fill them.
        /// </summary>
        class DropboxOAuthToken
        {
            public string access_token { get; set; }
            public string refresh_token { get; set; }
            public string account_id { get; set; }
            public string scope { get; set; }
            public int expires_in { get; set; }
        }

        public class UserJson
        {
            public string email { get; set; }
            public string account_id { get; set; }
        }
        
        #endregion

        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string _redirectUrl = CONSTS.GARVOVEX_REDIRECT_URL_v3;
        private readonly bool _usePkce;
        private readonly IEnumerable<string> _scopes;
        private readonly IAPIUsageTracker _tracker;

        /// <summary>
        /// Client-secret constructor. _usePkce keeps its default of false, so the code exchange
        /// sends client_secret rather than a code verifier.
        /// </summary>
        private DropboxOAuth2(
            string clientId,
            string clientSecret,
            IEnumerable<string> scopes,
            IAPIUsageTracker tracker )
        {
            _tracker = tracker;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _scopes = scopes;
        }

        /// <summary>
        /// PKCE constructor. _clientSecret stays null, which also makes RefreshAccessToken leave
        /// out the client_secret parameter.
        /// </summary>
        private DropboxOAuth2(
            string clientId,
            IEnumerable<string> scopes,
            IAPIUsageTracker tracker )
        {
            _tracker = tracker;
            _clientId = clientId;
            _scopes = scopes;
            _usePkce = true;
        }

        public static DropboxOAuth2 CreatePkceInstance( 
            string clientId,
            IEnumerable<string> scopes,
            IAPIUsageTracker tracker )
        {
            return new DropboxOAuth2( clientId, scopes, tracker);
        }
        
        public static DropboxOAuth2 CreateNonPkceInstance( 
            string clientId,
            string clientSecret,
            IEnumerable<string> scopes,
            IAPIUsageTracker tracker )
        {
            return new DropboxOAuth2( clientId, clientSecret, scopes, tracker);
        }
        
        /// <summary>
        /// UsesRefreshToken is always true, matching token_access_type=offline in the login URL and
        /// the refresh-token exchange below.
        /// </summary>
        public OAuth2MetaData GetMetaData()
        {
            return new OAuth2MetaData
            {
                ClientID = _clientId, 
                PreventEmbeddingTokenInRequestUrl = PreventEmbeddingTokenInRequestUrl,
                RedirectURL = _redirectUrl,
                UsesRefreshToken = true,
                UsePkce = _usePkce
            };
        }

        public List<string> GetOAuthUrls()
        {
            return new List<string>{_oAuthUrl, _oAuthTokenUrl,_redirectUrl};
        }

        public OAuth2LoginScreenInfo GetOAuthInfo( bool usePopup, string state, string codeChallengeForPkce)
        {
            // Example: client id "abc" and state "s1" give
            // .../authorize?client_id=abc&response_type=code&token_access_type=offline&redirect_uri=...&force_reapprove=true&state=s1.
            // The state is what SupportsStateVerification refers to.
            var url = _oAuthUrl +
                      $"?client_id={_clientId}" +
                      $"&response_type=code" +
                      $"&token_access_type=offline" +
                      $"&redirect_uri={_redirectUrl}" + 
                      $"&force_reapprove=true" +
                      $"&state={state}";

            // Scopes are joined with spaces and encoded as one value. With null or empty scopes,
            // the parameter is left out entirely.
            if (_scopes != null && _scopes.Any())
            {
                url += $"&scope={Web.UrlEncode(string.Join(" ", _scopes))}";
            }

            // The caller supplies the challenge here and must later pass the matching verifier to
            // ConvertCodeToToken.
            if (_usePkce)
            {
                url += $"&code_challenge={codeChallengeForPkce}&code_challenge_method=S256";
            }

            return new OAuth2LoginScreenInfo( usePopup, url);            
        }
        
        #region Dynamically fixed values
        public bool SupportsStateVerification => true;
        public bool HasTokenInRedirect => false;
        #endregion

        /// <summary>
        /// Only the refresh token and account id are kept from this exchange. The access token is
        /// used just for the email lookup and is then dropped.
        /// </summary>
        public OAuth2Token ConvertCodeToToken(string code, string codeVerifierForPkce)
        {
            var strParam = new StringBuilder();
            strParam.Append($"code={code}");
            strParam.Append("&grant_type=authorization_code");
            strParam.Append($"&redirect_uri={_redirectUrl}");
            strParam.Append($"&client_id={_clientId}");
            
            // In PKCE mode the client proves itself with the verifier; otherwise it uses the
            // secret.
            if (_usePkce)
            {
                strParam.Append($"&code_verifier={codeVerifierForPkce}");
            }
            else
            {
                strParam.Append($"&client_secret={_clientSecret}");    
            }


            // The start time is taken before the POST so the tracker call after it covers the
            // request.
            var startTime = DateTime.Now;

            var response = Web.HttpWebRequestPost(_oAuthTokenUrl, strParam.ToString(), "application/x-www-form-urlencoded");

            _tracker.TrackAPICall(startTime, TrackingInfo.Operation(nameof(ConvertCodeToToken)));

            var token = Json.FromJson<DropboxOAuthToken>(response);

            // Compares the scope string the endpoint returned against the requested scopes. This
            // check is skipped when no scopes were requested.
            if (_scopes != null && _scopes.Any())
            {
                Util.ErrorIfNotAllScopesReturned(_scopes, token.scope);
            }

            var returnThis = new OAuth2Token
            {
                refresh_token = token.refresh_token,
                user_id = token.account_id
            };

            // And now a little extra for the end user
            var userInfo = GetUserName(token.access_token);

            // A null email, as from a failed lookup, simply leaves ExtraInfoForUI unset.
            if (!string.IsNullOrEmpty(userInfo))
                returnThis.ExtraInfoForUI = $"User: {userInfo}";

            return returnThis;
        }

        /// <summary>
        /// Calls get_current_account with the access token as a bearer header. Any exception,
        /// whether from the request or the JSON parse, yields null, so a failed lookup does not
        /// fail the code exchange.
        /// </summary>
        private string GetUserName(string access_token)
        {
            try
            {
                var startTime = DateTime.Now;

                var response = Web.HttpWebRequestPost("https://api.dropboxapi.com/2/users/get_current_account", null, null, null, req => {
                    req.Headers.Add("Authorization", $"Bearer {access_token}");
                });

                _tracker.TrackAPICall(startTime, TrackingInfo.Operation(nameof(GetUserName)));

                var userInfo = Json.FromJson<UserJson>(response);
                return userInfo.email;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public void OnOAuthFlowFinished()
        {

        }
        public void OnOAuthFlowStarting()
        {

        }

        public bool PreventEmbeddingTokenInRequestUrl => false;

        /// <summary>
        /// The client secret is sent only when present, so PKCE instances refresh with the client
        /// id alone. expires_in_seconds carries the lifetime the endpoint reported.
        /// </summary>
        public OAuth2Token RefreshAccessToken(string refreshToken)
        {
            var strParam = new StringBuilder();
            strParam.Append("grant_type=refresh_token");
            strParam.Append($"&refresh_token={refreshToken}");
            strParam.Append($"&client_id={_clientId}");
            
            if(!string.IsNullOrEmpty(_clientSecret))
                strParam.Append($"&client_secret={_clientSecret}");
            
            var startTime = DateTime.Now;

            var response = Web.HttpWebRequestPost(_oAuthTokenUrl, strParam.ToString(), "application/x-www-form-urlencoded");

            _tracker.TrackAPICall(startTime, TrackingInfo.Operation(nameof(RefreshAccessToken)));

            var token = Json.FromJson<DropboxOAuthToken>(response);

            return new OAuth2Token
            {
                access_token = token.access_token,
                refresh_token = token.refresh_token,
                user_id = token.account_id,
                expires_in_seconds = token.expires_in
            };

        }

        /// <summary>
        /// Parameter names whose values are treated as sensitive: the two tokens and the client
        /// secret.
        /// </summary>
        public string[] GetSensitiveUrlParams()
        {
            return new[] {"access_token", "refresh_token", "client_secret"};
        }
    }
}
