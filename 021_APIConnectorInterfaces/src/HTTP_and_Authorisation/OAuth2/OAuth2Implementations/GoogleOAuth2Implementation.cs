/*
 * Implements Google's OAuth 2 authorisation-code flow. GetOAuthInfo builds the consent URL,
 * ConvertCodeToToken exchanges the returned code for a refresh token and looks up the user, and
 * RefreshAccessToken trades a refresh token for an access token. Each outbound call is timed and
 * reported to the injected usage tracker. PKCE is fixed per instance, and end-of-flow scope
 * checking is enabled only by the factory methods. GetAuthCheckTable turns a refresh attempt into
 * a one-row status table, whose shape CheckAuthTable validates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations
{
	/// <summary>
	/// For detailed info about Google Oauth2, see here: https://developers.google.com/identity/protocols/OAuth2WebServer
	/// </summary>
	public class GoogleOAuth2Implementation : IOAuth2ImplementationRefreshToken
	{
		/// <summary>
		/// Shape of the token endpoint's JSON reply; the property names match the JSON keys so
		/// FromJson can bind them.
		/// </summary>
		private class GoogleOAuthToken
		{
			public string access_token { get; set; }
			public string token_type { get; set; }
			public int expires_in { get; set; }
			public string refresh_token { get; set; }
			public string id_token { get; set; }
			public string scope { get; set; }
		}
		/// <summary>
		/// Only the email and id fields of the user-info reply are bound.
		/// </summary>
		private class UserJSON
		{
			public string email { get; set; }
			public string id { get; set; }
		}
		
		public static string OAUTH_REVOKE_URL = "https://security.google.com/settings/security/permissions";
		private static readonly string oAuthUrl = @"https://accounts.google.com/o/oauth2/v2/auth";
		private static readonly string oAuthTokenUrl = @"https://www.googleapis.com/oauth2/v4/token";
		private static readonly string oAuthUserInfoUrl = @"https://www.googleapis.com/oauth2/v2/userinfo?alt=json";
		private readonly IAPIUsageTracker _tracker;
		/// <summary>
		/// Reference value that IsCustomRedirectUrl compares against to tell the default
		/// out-of-band flow from a custom redirect.
		/// </summary>
		private static readonly string _defaultRedirectUrl = @"urn:ietf:wg:oauth:2.0:oob";
		/// <summary>
		/// The initializer is always replaced by the constructor argument, so a null argument also
		/// counts as custom.
		/// </summary>
		private readonly string _redirectUrl = _defaultRedirectUrl;
		private string _clientId = null;
		private string _clientSecret = null;
		private readonly IEnumerable<string> _scopes;
		/// <summary>
		/// Only the two factory methods set this to true; the public constructors leave it false.
		/// </summary>
		private bool _validateScopesAtEndOfAuth = false;
		private readonly bool _usePkce;

		/// <summary>
		/// Checks table is valid and throws exception if not
		/// </summary>
		public static readonly Action<DataTable> CheckAuthTable = dt =>
		{
			// GetAuthCheckTable writes a single row, so any other count means the table is
			// malformed.
			if (dt.Rows.Count != 1)
				throw new ConnectionException($"Result table should contain single row but contains {dt.Rows.Count} rows.");
			// The flag must be exactly the lowercase string "true"; otherwise the error_message
			// cell becomes the exception text.
			if (dt.Rows[0]["authenticated"].ToString() != "true")
				throw new ConnectionException(dt.Rows[0]["error_message"].ToString());
		};

		/// <summary>
		/// Ordinal string inequality, so anything other than the exact default value counts as
		/// custom.
		/// </summary>
		public bool IsCustomRedirectUrl => _redirectUrl != _defaultRedirectUrl;

		private Action _OnOAuthFlowFinished = null;

		/// <summary>
		/// Stores the settings as given; scope validation stays off unless a factory's object
		/// initializer turns it on afterwards.
		/// </summary>
		public GoogleOAuth2Implementation(string clientId, string clientSecret, bool usePkce, string redirectUrl, IEnumerable<string> scopes, IAPIUsageTracker tracker, bool assertScopeContainsEmail = true)
		{
			_clientId = clientId;
			_clientSecret = clientSecret;
			_redirectUrl = redirectUrl;
			_scopes = scopes;
			_tracker = tracker;
			_usePkce = usePkce;
		}

		public GoogleOAuth2Implementation(string clientId, string clientSecret, string redirectUrl, IEnumerable<string> scopes, IAPIUsageTracker tracker, bool assertScopeContainsEmail = true) : this(clientId, clientSecret, false, redirectUrl, scopes, tracker, assertScopeContainsEmail)
		{
		}

		/// <summary>
		/// The object initializer runs after the constructor, so scope validation is switched on
		/// for this PKCE instance.
		/// </summary>
		public static GoogleOAuth2Implementation CreatePkceInstance(string clientId, string clientSecret, string redirectUrl, IEnumerable<string> scopes, IAPIUsageTracker tracker)
		{
			return new GoogleOAuth2Implementation(clientId, clientSecret, true, redirectUrl, scopes, tracker)
			{
                _validateScopesAtEndOfAuth = true
			};
		}

		public static GoogleOAuth2Implementation CreateNonPkceInstance(string clientId, string clientSecret, string redirectUrl, IEnumerable<string> scopes, IAPIUsageTracker tracker)
		{
			return new GoogleOAuth2Implementation(clientId, clientSecret, false, redirectUrl, scopes, tracker)
            {
                _validateScopesAtEndOfAuth = true
            };
		}

		void TrackAPICall(DateTime start, string operationName = "") =>
			_tracker.TrackAPICall(start,
				TrackingInfo.Operation(operationName));

		public OAuth2MetaData GetMetaData()
		{
			// UsesRefreshToken is always true here, because this class implements
			// IOAuth2ImplementationRefreshToken.
			return new OAuth2MetaData
			{
				ClientID = _clientId,
				PreventEmbeddingTokenInRequestUrl = this.PreventEmbeddingTokenInRequestUrl,
				RedirectURL = _redirectUrl,
				UsesRefreshToken = this is IOAuth2ImplementationRefreshToken,
				UsePkce = _usePkce,
			};
		}

		public List<string> GetOAuthUrls()
		{
			// The fixed Google endpoints this flow contacts, plus the redirect URL when it is
			// custom.
			var urls = new List<string> { oAuthUrl, oAuthTokenUrl, oAuthUserInfoUrl };
			if (IsCustomRedirectUrl)
				urls.Add(_redirectUrl);
			return urls;
		}

		/// <summary>
		/// Create Google oauth redirect url
		/// </summary>
		public OAuth2LoginScreenInfo GetOAuthInfo(bool usePopup, string state, string codeChallengeForPkce)
		{
			// Scopes are joined with spaces and then URL-encoded; for example, email and profile
			// become "email profile" before encoding.
			var joinedScopes = string.Join(" ", _scopes);

			// Only the scope is encoded; the other values are inserted as given.
			// access_type=offline with prompt=consent asks for a refresh token, which
			// ConvertCodeToToken throws without.
			string redirectUrlToOpen =
				$"{oAuthUrl}?" +
				$"response_type=code" +
				$"&client_id={_clientId}" +
				$"&scope={Helpers.Web.UrlEncode(joinedScopes)}" +
				$"&prompt=consent" +
				$"&redirect_uri={_redirectUrl}" +
				$"&state={state}" +
				$"&access_type=offline";

			if (_usePkce)
			{
				// The caller supplies the challenge already derived from the verifier it later
				// passes to ConvertCodeToToken.
				redirectUrlToOpen += $"&code_challenge={codeChallengeForPkce}&code_challenge_method=S256";
			}
			
			return new OAuth2LoginScreenInfo(usePopup, redirectUrlToOpen);
		}

		/// <summary>
		/// Sends the access token as a Bearer header to the user-info endpoint and binds the reply.
		/// </summary>
		private UserJSON getUser(string access_token)
		{
			try
			{
				var start = DateTime.Now;
				string response = Helpers.Web.HttpWebRequestGet(oAuthUserInfoUrl, null, wr =>
					wr.Headers.Add(@"Authorization", $"Bearer {access_token}"));
				TrackAPICall(start, "UserIdLookup");
				return Helpers.Json.FromJson<UserJSON>(response);
			}
			catch (Exception ex)
			{
				// Any failure, including JSON parsing, is wrapped, and the original is kept as the
				// inner exception.
				throw new APIConnectorException("Could not get user ID during authentication flow.", this, ex);
			}
		}


		public bool SupportsStateVerification => IsCustomRedirectUrl;

		/// <summary>
		/// Google does not return token in redirect for the web flow
		/// </summary>
		public bool HasTokenInRedirect => false;

		/// <summary>
		/// Converts code query parameter to oauth_token
		/// </summary>
		public OAuth2Token ConvertCodeToToken(string code, string codeVerifierForPkce)
		{

			// See GetGoogleOAuthParameters for the field order and when the PKCE verifier is
			// included.
			string parameters = GetGoogleOAuthParameters(code, _redirectUrl, _clientId, _clientSecret, codeVerifierForPkce, _usePkce);


			var start = DateTime.Now;
			var responseString = Helpers.Web.HttpWebRequestPost(oAuthTokenUrl, parameters, @"application/x-www-form-urlencoded", @"application/x-www-form-urlencoded");
			TrackAPICall(start, "ConvertCodeToToken");
			GoogleOAuthToken googleOAuthToken = Helpers.Json.FromJson<GoogleOAuthToken>(responseString);

			// Runs before the refresh-token check, so a missing scope is reported first.
			if (_validateScopesAtEndOfAuth)
				Helpers.Util.ErrorIfNotAllScopesReturned(_scopes, googleOAuthToken.scope);

			// The refresh token is the only token placed in the result, so its absence is fatal;
			// it is checked before the user-info call is spent.
			if (string.IsNullOrEmpty(googleOAuthToken.refresh_token))
				throw new APIConnectorException("No refresh_token returned during Google authentication.", this);

			// The access token is used only for this lookup and is not returned.
			var user = getUser(googleOAuthToken.access_token);

			var authResult = new OAuth2Token
			{
				AssociatedResponse = responseString,
				user_id = user.id,
				refresh_token = googleOAuthToken.refresh_token,
			};

			// Email is optional in the reply; when present, it becomes a UI hint prefixed with
			// "User:".
			if (!string.IsNullOrEmpty(user.email))
				authResult.ExtraInfoForUI = $"User: {user.email}";


			return authResult;
		}



		public string[] GetSensitiveUrlParams()
		{
			return new string[]
			{
				"access_token",
				"refresh_token",
				"client_secret",
			};
		}

		/// <summary>
		/// Builds the form body for exchanging an authentication code at the Google token endpoint
		/// </summary>
		/// <param name="code">Authentication code from users login</param>
		/// <param name="redirectUri">Uri where Google will send login confirmation</param>
		/// <param name="clientId">Your API login ID</param>
		/// <param name="clientSecret">Your API login secret</param>
		public static string GetGoogleOAuthParameters(string code, string redirectUri, string clientId, string clientSecret, string codeVerifierForPkce, bool usePkce)
		{
			// Appended unencoded in a fixed order. For example, without PKCE:
			// code=c&client_id=i&client_secret=s&redirect_uri=r&grant_type=authorization_code.
			// code_verifier follows client_secret only when usePkce is true.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("code=" + code);
			sb.Append("&client_id=" + clientId);
			sb.Append("&client_secret=" + clientSecret);
			if (usePkce)
			{
				sb.Append("&code_verifier=" + codeVerifierForPkce);
			}
			sb.Append("&redirect_uri=" + redirectUri);
			sb.Append("&grant_type=authorization_code");
			return sb.ToString();
		}

		public OAuth2Token RefreshAccessToken(string refresh_token)
		{
			string request = $"client_id={_clientId}&client_secret={_clientSecret}&refresh_token={refresh_token}&grant_type=refresh_token";
			var start = DateTime.Now;
			var responseString = Helpers.Web.HttpWebRequestPost(oAuthTokenUrl, request, @"application/x-www-form-urlencoded", null);
			TrackAPICall(start, "RefreshAccessToken");
			// The reply is not checked for an error field, so a missing access_token becomes null,
			// which GetAuthCheckTable treats as a failure.
			var googleOAuthToken = Helpers.Json.FromJson<GoogleOAuthToken>(responseString);

			// expires_in is copied in seconds as given; refresh_token is whatever the reply
			// carries, possibly null.
			OAuth2Token token = new OAuth2Token
			{
				access_token = googleOAuthToken.access_token,
				refresh_token = googleOAuthToken.refresh_token,
				expires_in_seconds = googleOAuthToken.expires_in
			};
			return token;
		}

		public void SetOnOAuthFlowFinishedHandler(Action a) => _OnOAuthFlowFinished = a;
		public void OnOAuthFlowFinished() => _OnOAuthFlowFinished?.Invoke();
		public void OnOAuthFlowStarting() { }

		public bool PreventEmbeddingTokenInRequestUrl => false;

		/// <summary>
		/// Will attempt to use refresh token to get access token returning status in table
		/// </summary>
		public DataTable GetAuthCheckTable(string refreshToken, IDataHelper dh, IQwcLogger logger)
		{
			// Every branch below adds one row in the schema's column order: authenticated flag,
			// message, elapsed milliseconds.
			using (var dt = CanAuthTableSchema.CreateDataTable())
			{
				// Return if refresh token not found
				if (string.IsNullOrEmpty(refreshToken))
				{
					// No request is made, so the reported time is 0.
					dt.Rows.Add("false", "No refresh_token found.", 0);
				}
				else
				{
					// Times the refresh request and its parsing; the timer is stopped before each
					// row is written.
					var sw = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						// Try and use refresh token to get access token
						var accessToken = RefreshAccessToken(refreshToken).access_token;
						sw.Stop();

						// A reply without an access token counts as a failure even though the
						// request succeeded.
						if (!string.IsNullOrEmpty(accessToken))
						{
							dt.Rows.Add("true", "NA", sw.ElapsedMilliseconds);
						}
						else
						{
							logger.Error(this, null, "Can't retrieve token for refresh_token");
							dt.Rows.Add("false", "Can't retrieve token for refresh_token", sw.ElapsedMilliseconds);
						}

					} catch (System.Net.WebException ex)
					{
						sw.Stop();
						// If no parsed details are found, the raw exception message is used
						// instead.
						var details = WebExceptionDetails.FindAndParseWebException(ex);
						if (details != null)
						{
							var errorMessage = details.ResponseBody;
							logger.Error(this, ex, details.GetAsSummaryString()); // return basic information instead of very long body

							// Empty body: fall back to the underlying WebException message.
							if (string.IsNullOrEmpty(errorMessage))
							{
								dt.Rows.Add("false", details.WebException.Message, sw.ElapsedMilliseconds);
							}
							else if (!Helpers.Json.IsJson(errorMessage))
							{
								// Non-JSON bodies are capped at 200 characters, both in the log
								// and in the table cell.
								logger.Error(this, ex, $"JSON was expected but received {errorMessage.EXT_CapLength(200)}");
								dt.Rows.Add("false", $"JSON response expected but receieved: {errorMessage.EXT_CapLength(200)}.", sw.ElapsedMilliseconds);
							}
							else
							{
								// Just return error as table cell as format is unpredictable
								dt.Rows.Add("false", errorMessage, sw.ElapsedMilliseconds);
							}
						} else
						{
							logger.Error(this, ex, ex.Message);
							dt.Rows.Add("false", ex.Message, sw.ElapsedMilliseconds);
						}
					}
					catch (Exception ex)
					{
						// Other failures, such as a parse error, go into the table without being
						// logged.
						sw.Stop();
						dt.Rows.Add("false", ex.Message, sw.ElapsedMilliseconds);
					}

				}

				return dt;
			}
		}

		/// <summary>
		/// Three fixed columns; only response_time_ms is typed, as Integer, matching the
		/// millisecond values GetAuthCheckTable adds.
		/// </summary>
		public static readonly TableSchema CanAuthTableSchema = new TableSchema(
			new[]
			{
				new TableColumn("authenticated", null),
				new TableColumn("error_message", null),
				new TableColumn("response_time_ms", eDataType.Integer),
			},
			eSchemaErrorMode.SingleRowWithStatusColum,
			eSchemaColumnMode.ColumnsFixed);
	}
}
