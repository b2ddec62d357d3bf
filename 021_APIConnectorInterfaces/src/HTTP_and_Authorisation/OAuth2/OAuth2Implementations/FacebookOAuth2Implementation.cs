/*
 * Runs the Facebook login side of the OAuth2 contract. It builds the dialog URL with either a code
 * or a token response type, then turns what the redirect returns into an OAuth2Token. In the code
 * flow, the redirect code is exchanged for a token at the Graph token endpoint. In the token flow,
 * the redirect string already carries the token, which can optionally be swapped for a long-lived
 * one using the client secret. Either way, the final token is used to look up the user's name and
 * id. The flow is fixed at construction and is read by GetOAuthInfo, HasTokenInRedirect and
 * ConvertCodeToToken.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations
{
    public class FacebookOAuth2Implementation : IOAuth2Implementation
    {
        /// <summary>
        /// Selects whether the dialog returns an authorization code that must be exchanged
        /// server-side (CodeInRedirect) or the access token itself (TokenInRedirect). It changes
        /// both response_type in the login URL and the branch taken in ConvertCodeToToken.
        /// </summary>
        private enum eFlow
        {
            CodeInRedirect,
            TokenInRedirect
        }

        /// <summary>
        /// Shared by the dialog, token and /me URLs, so changing it moves every call to the same
        /// Graph API version.
        /// </summary>
        private const string API_VERSION = "v3.1";
        private static readonly string oAuthUrl = "https://www.facebook.com/" + API_VERSION + "/dialog/oauth";
        private static readonly string oAuthTokenUrl = "https://graph.facebook.com/" + API_VERSION + "/oauth/access_token";

        private readonly eFlow _flow;
        /// <summary>
        /// When true, ConvertCodeToToken in the token flow makes an extra fb_exchange_token call,
        /// which needs _clientSecret to be set.
        /// </summary>
        private readonly bool _useLongLivedToken;
        private readonly string _clientId;
        private readonly string _clientSecret;
        private readonly string[] _permissions;
        private readonly IAPIUsageTracker _tracker;
        /// <summary>
        /// Defaults to the shared redirect constant; only the code-flow constructor replaces it.
        /// </summary>
        private readonly string _redirectUrl = CONSTS.GARVOVEX_REDIRECT_URL_v3;
        /// <summary>
        /// No-op callback invoked by OnOAuthFlowFinished.
        /// </summary>
        private readonly Action _onOauthComplete = () => { };

        /// <summary>
        /// Token-in-redirect flow with no client secret, so there is no long-lived exchange and no
        /// secret in any request.
        /// </summary>
        public FacebookOAuth2Implementation(string clientId, string[] permissions, IAPIUsageTracker tracker)
        {
            _flow = eFlow.TokenInRedirect;
            _useLongLivedToken = false;
            _clientId = clientId;
            _permissions = permissions;
            _tracker = tracker;
        }

        /// <summary>
        /// Token-in-redirect flow whose short-lived token is always exchanged for a long-lived one
        /// using the secret.
        /// </summary>
        public FacebookOAuth2Implementation(string clientId, string clientSecret, string[] permissions, IAPIUsageTracker tracker)
        {
            _flow = eFlow.TokenInRedirect;
            _useLongLivedToken = true;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _permissions = permissions;
            _tracker = tracker;
        }

        /// <summary>
        /// Code-in-redirect flow with a caller-supplied redirect URL; the client secret is sent
        /// when the code is exchanged.
        /// </summary>
        public FacebookOAuth2Implementation(bool useLongLivedToken, string clientId, string clientSecret, string redirectUrl, string[] permissions, IAPIUsageTracker tracker)
        {
            _flow = eFlow.CodeInRedirect;
            _useLongLivedToken = useLongLivedToken;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _redirectUrl = redirectUrl;
            _permissions = permissions;
            _tracker = tracker;
        }

        public bool SupportsStateVerification => true;
        public bool HasTokenInRedirect => _flow == eFlow.TokenInRedirect;

        /// <summary>
        /// UsesRefreshToken is false unless a subclass implements
        /// IOAuth2ImplementationRefreshToken, since this class only implements
        /// IOAuth2Implementation.
        /// </summary>
        public OAuth2MetaData GetMetaData() => new OAuth2MetaData
        {
            ClientID = _clientId,
            PreventEmbeddingTokenInRequestUrl = PreventEmbeddingTokenInRequestUrl,
            RedirectURL = _redirectUrl,
            UsesRefreshToken = this is IOAuth2ImplementationRefreshToken
        };

        public List<string> GetOAuthUrls() => new List<string>
        {
            oAuthUrl,
            oAuthTokenUrl,
            _redirectUrl
        };

        /// <summary>
        /// Builds the dialog URL by plain concatenation. Permissions are comma-joined, so
        /// {"email","public_profile"} gives scope=email,public_profile, and response_type is code
        /// or token depending on _flow. The state value is passed through for matching against the
        /// redirect.
        /// </summary>
        public OAuth2LoginScreenInfo GetOAuthInfo(bool usePopup, string state, string codeChallengeForPkce)
        {
            var url = oAuthUrl
                + "?client_id=" + _clientId
                + "&scope=" + String.Join(",", _permissions)
                + "&display=popup&auth_type=reauthenticate"
                + "&response_type=" + (_flow == eFlow.CodeInRedirect ? "code" : "token")
                + "&redirect_uri=" + _redirectUrl
                + "&state=" + state;

            return new OAuth2LoginScreenInfo(usePopup, url);
        }

        public string[] GetSensitiveUrlParams() => new[]
        {
            "access_token",
            "client_secret"
        };

        public class FBNameResponse
        {
            public string name { get; set; }
            public string id { get; set; }
        }

        public class ConvertCodeToTokenResponse
        {
            public string access_token { get; set; }
            public int expires_in { get; set; }
        }

        /// <summary>
        /// The input depends on the flow: in the code flow it is the raw code, and in the token
        /// flow it is the redirect's query-style string, e.g.
        /// "access_token=abc&amp;expires_in=3600". expiresIn starts at "0", so a token-flow string
        /// without expires_in ends with expires_in_seconds 0.
        /// </summary>
        public OAuth2Token ConvertCodeToToken(string codeOrAccessTokenAndExpires, string codeVerifierForPkce)
        {
            var expiresIn = "0";
            var accessToken = "";

            if (_flow == eFlow.CodeInRedirect)
            {
                string url = oAuthTokenUrl
                    + "?client_id=" + _clientId
                    + "&redirect_uri=" + _redirectUrl
                    + "&client_secret=" + _clientSecret
                    + "&code=" + codeOrAccessTokenAndExpires;

                HttpWebRequest webreq = Helpers.Web.CreateWebRequestWithProxyAndOtherDefaults(url);
                webreq.Method = "GET";
                webreq.Accept = "application/json";

                // TrackAPICall runs only after GetResponse returns, so a failing request throws
                // before it is tracked.
                DateTime start = DateTime.Now;
                using (HttpWebResponse webresponse = (HttpWebResponse)webreq.GetResponse())
                {
                    _tracker.TrackAPICall(start, TrackingInfo.Operation("ConvertCodeToToken"));
                    using (StreamReader reader = new StreamReader(webresponse.GetResponseStream()))
                    {
                        string result = reader.ReadToEnd();

                        // The token endpoint reply is read as JSON when the content type says so
                        // or the body looks like JSON. Otherwise it is treated as key=value pairs,
                        // where the expiry key is expires rather than expires_in.
                        if ((webresponse.ContentType != null && webresponse.ContentType.ToLower().Contains("application/json")) || Helpers.Json.IsJson(result))
                        {
                            ConvertCodeToTokenResponse response = Helpers.Json.FromJson<ConvertCodeToTokenResponse>(result);

                            accessToken = response.access_token;
                            expiresIn = response.expires_in.ToString();
                        }
                        else
                        {
                            Dictionary<string, string> parsed = HttpWebResponseHelper.ParseResponse(result);
                            // The Dictionary indexer throws KeyNotFoundException if access_token
                            // is absent from the form-style reply.
                            accessToken = parsed["access_token"];
                            if (parsed.ContainsKey("expires"))
                            {
                                expiresIn = parsed["expires"];
                            }
                        }
                    }
                }
            }
            else
            {
                NameValueCollection parsed = Helpers.Web.ParseQueryString(codeOrAccessTokenAndExpires);
                accessToken = parsed["access_token"];
                if (!String.IsNullOrEmpty(parsed["expires_in"]))
                {
                    expiresIn = parsed["expires_in"];
                    // Validates early so that a bad expiry raises an APIConnectorException naming
                    // the value, instead of failing at the int.Parse further down.
                    try
                    {
                        int.Parse(expiresIn);
                    }
                    catch (Exception ex)
                    {
                        throw new APIConnectorException("Cannot parse " + expiresIn + " to an integer " + ex, this);
                    }
                }

                // Swaps the short-lived redirect token for a long-lived one; the returned token
                // and expiry replace both values taken from the redirect.
                if (_useLongLivedToken)
                {
                    var url = new StringBuilder(oAuthTokenUrl);
                    url.Append("?grant_type=fb_exchange_token");
                    url.Append("&client_id=" + Helpers.Web.UrlEncode(_clientId));
                    url.Append("&client_secret=" + Helpers.Web.UrlEncode(_clientSecret));
                    url.Append("&fb_exchange_token=" + Helpers.Web.UrlEncode(accessToken));

                    DateTime start = DateTime.Now;
                    string response = Helpers.Web.HttpWebRequestGet(url.ToString(), "application/json");
                    _tracker.TrackAPICall(start, TrackingInfo.Operation("ConvertCodeToToken - get long-lived token"));

                    ConvertCodeToTokenResponse parsedResponse = Helpers.Json.FromJson<ConvertCodeToTokenResponse>(response);
                    accessToken = parsedResponse.access_token;
                    expiresIn = parsedResponse.expires_in.ToString();
                }
            }

            // Every path ends here: the final access token fetches the user's name and id from
            // /me, which become the display text and user_id.
            FBNameResponse nameResponse = Helpers.Json.FromJson<FBNameResponse>(Helpers.Web.HttpWebRequestGet("https://graph.facebook.com/" + API_VERSION + "/me?fields=name&access_token=" + Helpers.Web.UrlEncode(accessToken)));

            var oAuth2Token = new OAuth2Token
            {
                access_token = accessToken,
                ExtraInfoForUI = "User: " + nameResponse.name,
                user_id = nameResponse.id
            };

            // Skips an empty expires value from the form-style reply; int.Parse still throws on
            // any other non-numeric text.
            if (!String.IsNullOrEmpty(expiresIn))
            {
                oAuth2Token.expires_in_seconds = int.Parse(expiresIn);
            }

            return oAuth2Token;
        
        }

        public void OnOAuthFlowFinished()
        {
            _onOauthComplete();
        }

        public bool PreventEmbeddingTokenInRequestUrl => false;

        public void OnOAuthFlowStarting() { }
    }
}
