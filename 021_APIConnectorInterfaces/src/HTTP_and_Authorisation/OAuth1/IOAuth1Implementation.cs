using System;
using System.Collections.Generic;
using System.Net;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
	public interface IOAuth1Implementation
	{
		OAuth1MetaData GetMetaData();
		/// <summary>
		/// Same pattern as the OAuth2 version: metadata plus the list of endpoints that are
		/// contacted.
		/// </summary>
		List<string> GetOAuthUrls();

		/// <summary>
		/// The flow runs as: get a request token, build the auth URI, then upgrade the token with
		/// the verifier.
		/// </summary>
		TokenAndTokenSecret GetTokenAndTokenSecret();

		/// <summary>
		/// The uri to redirect to for authentication
		/// </summary>
		string GetAuthUri(TokenAndTokenSecret tokenAndTokenSecret);

		/// <param name="logWarning">Log a warning if an action doesn't succeed but is non-fatal</param>
		UpgradedTokenAndTokenSecret UpgradeTokenAndTokenSecret(string token, string token_secret, string tokenAndVerifier, Action<string> logWarning);

		/// <summary>
		/// Returns a HTTP request to be performed
		/// </summary>
		HttpWebRequest CreateRequest(string httpMethod, string urlWithoutQueryParams, IDictionary<string, string> unencodedUrlParams, string jsonPayload, string token, string token_secret);
	}
}
