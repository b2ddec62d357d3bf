/*
 * Sends OAuth 1 requests built by an injected IOAuth1Implementation. The URL overload splits the
 * query string into a dictionary and delegates to the dictionary overload. That overload has the
 * implementation create the request from the method name, base URL, unencoded parameters, body and
 * token pair, then executes it. A global ApiRequestInterceptor, when set, can short-circuit the
 * call with its own response and is told about the real response afterwards. Calls are tracked
 * only when a tracker was supplied.
 */
using System;
using System.Collections.Generic;
using System.Net;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.OAuth.OAuth1
{
	public class OAuth1APIHelper : IOAuth1APIHelper
	{
		private readonly IOAuth1Implementation _impl;
		private readonly IAPIUsageTracker _tracker;

		public OAuth1APIHelper(IOAuth1Implementation impl, IAPIUsageTracker tracker = null)
		{
			_tracker = tracker;
			_impl = impl;
		}

		public IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string urlWithQueryParams, string token, string tokenSecret, string enclosedEntityEgPost, string contentType, TrackingInfo trackingInfo)
		{
			var url = new Uri(urlWithQueryParams);
			// Keeps scheme, host with any non-default port, and path. The query and fragment are
			// dropped, because the parameters are passed separately.
			var urlWithoutParams = url.Scheme + "://" + url.Authority + url.LocalPath;

			var urlParams = Web.ParseQueryString(url.Query, false).EXT_ToDictionary();

			return MakeRequest(method, urlWithoutParams, token, tokenSecret, urlParams, enclosedEntityEgPost, contentType, trackingInfo);
		}

		public IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string urlWithoutQueryParams, string token, string tokenSecret, IDictionary<string, string> unencodedUrlParams, string enclosedEntityEgPost, string contentType, TrackingInfo trackingInfo)
		{
			var startTime = DateTime.Now;

			var request = _impl.CreateRequest(method.ToString(), urlWithoutQueryParams, unencodedUrlParams, enclosedEntityEgPost, token, tokenSecret);

			if (!string.IsNullOrEmpty(contentType))
				request.ContentType = contentType;

			if (Injected.ApiRequestInterceptor != null)
			{
				// The interceptor sees the base URL with a trailing "?" and without the
				// parameters. A non-null reply is returned before GetResponse, so no network call,
				// tracking or after-notification happens.
				var returnThis = Injected.ApiRequestInterceptor.OnBeforeRunningHTTPRequest(method, urlWithoutQueryParams + "?", enclosedEntityEgPost, null, 1);
				if (returnThis != null)
					return returnThis;
			}

			var webResponse = request.GetResponse();

			// Tracking happens only after GetResponse returns. If it throws, neither the tracker
			// nor the after-interceptor is called.
			if (_tracker != null)
			{
				_tracker.TrackAPICall(startTime, trackingInfo);
			}

			var retVal = new HttpHelperBasicResponse(webResponse, request.CookieContainer);

			if (Injected.ApiRequestInterceptor != null)
			{
				Injected.ApiRequestInterceptor.OnAfterRunningHTTPRequest(method, urlWithoutQueryParams + "?", enclosedEntityEgPost, null, 1, retVal);
			}

			return retVal;
		}
	}
}
