/*
 * Extends OAuth2APIHelper so callers pass a refresh token instead of an access token. GetToken
 * takes an access token from the caching service, or refreshes one through the OAuth 2
 * implementation when it is missing, expiring or refresh is forced, and the base class then sends
 * the request with it. GetToken runs under a per-instance lock, so concurrent callers on one
 * instance never refresh at once. Cache read and save failures are only logged, so a failed read
 * just leads to a refresh. When the provider returns a different refresh token and
 * _isRunningInSense is false, the new token is encrypted into settings and becomes the cache key.
 */
using System;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.OAuth.OAuth2
{
	public class OAuth2APIHelperWithRefreshToken : OAuth2APIHelper, IOAuth2WithRefreshTokenAPIHelper
	{
		/// <summary>
		/// Per instance only, so two instances sharing one caching service are not serialised
		/// against each other.
		/// </summary>
		private readonly object _lock = new object();
		/// <summary>
		/// Both constructors accept IOAuth2ImplementationRefreshToken, so the cast in
		/// refreshAccessToken fails only when null was passed.
		/// </summary>
		private readonly IOAuth2Implementation _oauth2Impl;
		private readonly bool _isRunningInSense;
		private readonly IOAuth2AccessTokenCachingService _cachingService;
		private readonly IEncryptor _paramEncryptor;

		public OAuth2APIHelperWithRefreshToken(bool isRunningInSense, IAPIUsageTracker apiTracker, IQwcLogger logger, IHttpHelper httpHelper, IOAuth2ImplementationRefreshToken oauthImpl, IEncryptor encryptor, ISettingsStorer settings, IOAuth2AccessTokenCachingService cachingService) : base(apiTracker, logger, httpHelper, settings)
		{
			_isRunningInSense = isRunningInSense;
			_oauth2Impl = oauthImpl;
			_cachingService = cachingService;
			_paramEncryptor = encryptor;
		}

		/// <summary>
		/// The same flag chooses the host's HTTP helper and controls whether rotated refresh tokens
		/// are stored.
		/// </summary>
		public OAuth2APIHelperWithRefreshToken(IAPIConnectorServices host, bool isRunningInSense, IOAuth2ImplementationRefreshToken oauthImpl, IOAuth2AccessTokenCachingService cachingService) : base(host.APICallTracker, host.Logger, host.GetHttpHelper(isRunningInSense), host.Settings)
		{
			_isRunningInSense = isRunningInSense;
			_oauth2Impl = oauthImpl;
			_cachingService = cachingService;
			_paramEncryptor = host.ParamEncryptor;
		}

		/// <summary>
		/// forceRefresh skips the cache and always calls the provider, then caches the result.
		/// </summary>
		public CachedOAuth2AccessToken GetCurrentToken(string refresh_token, bool forceRefresh = false)
		{
			return GetToken(refresh_token, forceRefresh);
		}

		public IHttpHelperBasicResponse GetWithRefreshToken(string url, string refresh_token, TrackingInfo trackingInfo)
		{
			return MakeRequestWithRefreshToken(eHTTPMethod.GET, url, refresh_token, null, "", trackingInfo);
		}

		public IHttpHelperBasicResponse HeadWithRefreshToken(string url, string refresh_token, TrackingInfo trackingInfo)
		{
			return MakeRequestWithRefreshToken(eHTTPMethod.HEAD, url, refresh_token, null, "", trackingInfo);
		}

		public IHttpHelperBasicResponse DeleteWithRefreshToken(string url, string refresh_token, TrackingInfo trackingInfo)
		{
			return MakeRequestWithRefreshToken(eHTTPMethod.DELETE, url, refresh_token, null, "", trackingInfo);
		}

		public IHttpHelperBasicResponse MakeRequestWithRefreshToken(eHTTPMethod method, string url, string refresh_token, TrackingInfo trackingInfo)
		{
			return MakeRequestWithRefreshToken(method, url, refresh_token, "", null, trackingInfo);
		}

		public IHttpHelperBasicResponse MakeRequestWithRefreshToken(eHTTPMethod method, string url, string refresh_token, object enclosedEntity, object state, TrackingInfo trackingInfo)
		{
			return MakeRequestWithRefreshToken(method, url, refresh_token, enclosedEntity, state, null, trackingInfo);
		}

		public IHttpHelperBasicResponse MakeRequestWithRefreshToken(eHTTPMethod method, string url, string refresh_token, object enclosedEntity, object state, RequestLoggingConfig callConfig, TrackingInfo trackingInfo)
		{
			// The token is obtained, refreshing if needed, before each request.
			var token = GetToken(refresh_token);
			return RequestWithAccessToken(method, url, token.AccessToken, enclosedEntity, state, callConfig, trackingInfo);
		}

		private CachedOAuth2AccessToken GetToken(string refreshToken, bool force = false)
		{
			lock (_lock)
			{
				CachedOAuth2AccessToken cachedToken = null;

				try
				{
					cachedToken = _cachingService.Get(refreshToken);
				}
				catch (Exception ex)
				{
					_logger.Warn(this, ex, "Could not get cached access token!");
				}

				// IsAboutToExpire decides how early a cached token is replaced. A cache read that
				// threw leaves cachedToken null, which forces a refresh.
				if (force || cachedToken == null || cachedToken.IsAboutToExpire())
				{
					// get a new token
					var newToken = refreshAccessToken(refreshToken);
					var newRefreshToken = refreshToken;

					// When _isRunningInSense is true, a rotated refresh token is neither saved nor
					// used as the cache key, so the cache stays keyed by the caller's token.
					if (!_isRunningInSense && !string.IsNullOrEmpty(newToken.refresh_token) && newToken.refresh_token != refreshToken)
					{
						_logger.Trace(this, _oauth2Impl.GetType().Name + " - Refresh token updated.");

						// store the latest refresh token - use the new one
						_settings.SaveSetting(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN, _paramEncryptor.Encrypt(newToken.refresh_token));
						// Caching under the new token means callers who read the updated setting
						// hit the cache. Callers still passing the old token miss it and refresh
						// again.
						newRefreshToken = newToken.refresh_token;
					}

					cachedToken = new CachedOAuth2AccessToken
					{
						AccessToken = newToken.access_token,
					};
					// For example, expires_in_seconds of 3600 sets Expires one hour after now in
					// local time. Without it, Expires keeps its default and
					// CachedOAuth2AccessToken judges expiry from that.
					if (newToken.expires_in_seconds.HasValue)
					{
						cachedToken.Expires = DateTime.Now.AddSeconds(newToken.expires_in_seconds.Value);
					}
					cachedToken.Notes = "Saved by " + _oauth2Impl.GetType().Name + " - " + DateTime.Now.EXT_ToStringInvariant(CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING) + ".";

					try
					{
						// A save failure is logged only, and the fresh token is still returned for
						// this call.
						_cachingService.Save(newRefreshToken, cachedToken);
					}
					catch (Exception ex)
					{
						_logger.Warn(this, ex, "Could not save access token!");
					}
				}

				return cachedToken;
			}
		}

		private OAuth2Token refreshAccessToken(string refreshToken)
		{
			// Throws QwcException naming the implementation when it does not support refreshing.
			var refreshImpl = _oauth2Impl as IOAuth2ImplementationRefreshToken;
			if (refreshImpl == null)
				throw new APIConnectorInterfaces.Exceptions.QwcException(string.Format("{0} does not implement {1}.", _oauth2Impl, nameof(IOAuth2ImplementationRefreshToken)));
			return refreshImpl.RefreshAccessToken(refreshToken);
		}
	}
}
