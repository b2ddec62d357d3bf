/*
 * Sends requests authorised with an OAuth 2 access token through a wrapped IHttpHelper with
 * retries turned off. Each request passes a private RequestState holding the token and the
 * caller's state. The helper's ConfigureRequest handler reads that state to set the Authorization
 * header, then raises this class's own ConfigureRequest with the caller's state restored. In
 * QueryString mode the token is appended to the URL instead of a header. Each request that returns
 * is reported to the usage tracker.
 */
using System;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.HTTP_and_Authorisation.Retry;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.OAuth.OAuth2
{
	public class OAuth2APIHelper : IOAuth2APIHelper
	{
		private readonly IAPIUsageTracker _apiTracker;
		private readonly IHttpHelper _httpData;
		/// <summary>
		/// Defaults to a Bearer header. The handler reads this field at request time, so
		/// SetAccessTokenMode affects every later request.
		/// </summary>
		private eOAuth2AccessTokenPlacement _oAuth2AccessTokenPlacement = eOAuth2AccessTokenPlacement.AuthorizationHeaderBearer;
		protected readonly IQwcLogger _logger;
		protected ISettingsStorer _settings;
		/// <summary>
		/// Only read in QueryString mode. That mode can only be chosen through SetAccessTokenMode,
		/// which also sets this name, defaulting to "access_token".
		/// </summary>
		private string _parameterNameForUrl;

		public event EventHandler<HttpHelperBeforeRequestEventArgs> ConfigureRequest;

		internal OAuth2APIHelper(IAPIUsageTracker apiTracker, IQwcLogger logger, IHttpHelper httpHelper, ISettingsStorer settings)
		{
			_settings = settings;
			_apiTracker = apiTracker;
			_logger = logger;
			_httpData = httpHelper;
			// The token travels in each request's state rather than in a field, so the handler
			// attaches whichever token that particular call supplied.
			_httpData.ConfigureRequest += _httpData_ConfigureRequest;

			// Set once here. Later changes through UnderlyingHttpHelper can replace it.
			_httpData.SetRetryStrategy(DontRetry.Get);
		}

		public void SetAccessTokenMode(eOAuth2AccessTokenPlacement accessTokenPlacement, string parameterNameForUrl = "access_token")
		{
			_oAuth2AccessTokenPlacement = accessTokenPlacement;
			_parameterNameForUrl = parameterNameForUrl;
		}

		private void _httpData_ConfigureRequest(object sender, HttpHelperBeforeRequestEventArgs e)
		{
			var state = e.State as RequestState;

			// Any other placement, such as QueryString, sets no header, since the token is already
			// in the URL.
			switch (_oAuth2AccessTokenPlacement)
			{
				case eOAuth2AccessTokenPlacement.AuthorizationHeaderBearer:
					e.WebRequest.Headers["Authorization"] = "Bearer " + state.access_token;
					break;

				case eOAuth2AccessTokenPlacement.AuthorizationHeaderToken:
					e.WebRequest.Headers["Authorization"] = "token " + state.access_token;
					break;
			}

			var configureRequest = ConfigureRequest;
			if (configureRequest != null)
			{
				// The same WebRequest and attempt number are passed on, but State is swapped back
				// to the caller's own object, so subscribers never see the token holder.
				configureRequest(this, new HttpHelperBeforeRequestEventArgs(e.WebRequest, e.AttemptNumber, state.ExternalState));
			}
		}

		public IHttpHelper UnderlyingHttpHelper
		{
			get { return _httpData; }
		}

		public IHttpHelperBasicResponse GetWithAccessToken(string url, string accessToken, TrackingInfo trackingInfo)
		{
			return RequestWithAccessToken(eHTTPMethod.GET, url, accessToken, null, "", null, trackingInfo);
		}

		public IHttpHelperBasicResponse RequestWithAccessToken(eHTTPMethod method, string url, string accessToken, TrackingInfo trackingInfo)
		{
			return RequestWithAccessToken(method, url, accessToken, "", null, null, trackingInfo);
		}

		public IHttpHelperBasicResponse RequestWithAccessToken(eHTTPMethod method, string url, string accessToken, object enclosedEntity, object state, TrackingInfo trackingInfo)
		{
			return RequestWithAccessToken(method, url, accessToken, enclosedEntity, state, null, trackingInfo);
		}

		public IHttpHelperBasicResponse RequestWithAccessToken(eHTTPMethod method, string url, string accessToken, object enclosedEntity, object state, RequestLoggingConfig callConfig, TrackingInfo trackingInfo)
		{
			if (_oAuth2AccessTokenPlacement == eOAuth2AccessTokenPlacement.QueryString)
			{
				// The token is URL encoded before it is appended. With an existing query,
				// "x?a=1" becomes "x?a=1&access_token=T".
				var query = _parameterNameForUrl + "=" + Uri.EscapeDataString(accessToken);
				// A plain substring test: any "?" already in the string makes the token join as an
				// extra "&" parameter.
				var sep = url.Contains("?") ? "&" : "?";

				url = url + sep + query;
			}

			var startTime = DateTime.Now;

			var response = _httpData.MakeRequest(method, url, enclosedEntity, new RequestState() { access_token = accessToken, ExternalState = state }, callConfig);

			// Runs only after MakeRequest returns. A throwing request is not tracked.
			_apiTracker.TrackAPICall(startTime, trackingInfo);

			return response;
		}

		/// <summary>
		/// Internal carrier that lets one request's token reach the ConfigureRequest handler
		/// alongside the caller's state.
		/// </summary>
		private class RequestState
		{
			internal object ExternalState;
			internal string access_token;
		}
	}
}
