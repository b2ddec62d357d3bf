using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Serialization;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Exceptions;
using SelneTro.Common.Serialization;
using SelneTro.Common.Serialization.ContractResolver;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Security;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.REST.Client
{
	/// <summary>
	/// Calls a REST service under a base URI with QSWebClient (which presents the client
	/// certificate). Each call carries the static headers, the call context's headers, the given
	/// headers and a fresh XRF key in both the query and the XRF header. Bodies are JSON.
	/// The calls that return text throw a RESTClientException when the call fails; the calls that
	/// return an IRestResponse hand the failure back in it.
	/// </summary>
	public class BaseRESTClient : IBaseRESTClient
	{
		private const string XRF_KEY_NAME = "xrfkey";
		private const string XRF_KEY_CHARACTERS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		private static readonly Random _random = new Random();

		private readonly Uri _baseUri;
		private readonly ICertSetup _certSetup;
		private readonly IContractResolver _contractResolver;
		private readonly IQSLog _log;

		public BaseRESTClient(Uri uri, ITypeResolver typeResolver, ICertSetup certSetup, IQSLogManager logManager)
		{
			_baseUri = uri;
			_certSetup = certSetup;
			_contractResolver = new FullContractResolver(typeResolver);
			_log = logManager.GetLogger(Facility.REST, GetType());
		}

		public IDictionary<string, string> StaticHeaders { get; } = new Dictionary<string, string>();

		public void SetGarvovexUserHeader(string userDirectory, string userId)
		{
			StaticHeaders[HttpConstants.USER_HEADER] = HttpConstants.GenerateUserHeaderValue(userDirectory, userId);
		}

		public string Post(string uriSuffix, object content, ICallContext callContext = null) => Post(uriSuffix, content, null, callContext);
		public string Post(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, ICallContext callContext = null) => TextOf(Post(uriSuffix, content, additionalHeaders, null, callContext));
		public IRestResponse Post(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true) => Send(HttpConstants.POST, uriSuffix, content, additionalHeaders, parameters, callContext, serialize);
		public IRestResponse Post(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true) => Post(uriSuffix, content, additionalHeaders, parameters, null, serialize);

		public IRestResponse Get(string uriSuffix, string filter = null, ICallContext callContext = null) => Get(uriSuffix, filter, null, callContext);
		public IRestResponse Get(string uriSuffix, string filter, IDictionary<string, string> additionalHeaders, ICallContext callContext = null) => Get(uriSuffix, additionalHeaders, filter == null ? null : new Dictionary<string, string> { { "filter", filter } }, callContext);
		public IRestResponse Get(string uriSuffix, IDictionary<string, string> parameters, ICallContext callContext = null) => Get(uriSuffix, (IDictionary<string, string>)null, parameters, callContext);
		public IRestResponse Get(string uriSuffix, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext) => Send(HttpConstants.GET, uriSuffix, null, additionalHeaders, parameters, callContext, false);
		public IRestResponse Get(string uriSuffix, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters) => Get(uriSuffix, additionalHeaders, parameters, null);

		public string Put(string uriSuffix, object content, ICallContext callContext = null) => Put(uriSuffix, content, null, callContext);
		public string Put(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, ICallContext callContext = null) => TextOf(Put(uriSuffix, content, additionalHeaders, null, callContext));
		public IRestResponse Put(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true) => Send(HttpConstants.PUT, uriSuffix, content, additionalHeaders, parameters, callContext, serialize);
		public IRestResponse Put(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true) => Put(uriSuffix, content, additionalHeaders, parameters, null, serialize);

		public void Delete(string uriSuffix, object content, ICallContext callContext = null) => Delete(uriSuffix, content, null, callContext);
		public void Delete(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, ICallContext callContext = null) => TextOf(Delete(uriSuffix, content, additionalHeaders, null, callContext));
		public IRestResponse Delete(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true) => Send(HttpConstants.DELETE, uriSuffix, content, additionalHeaders, parameters, callContext, serialize);
		public IRestResponse Delete(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true) => Delete(uriSuffix, content, additionalHeaders, parameters, null, serialize);

		public string Head(string uriSuffix, object content, ICallContext callContext = null) => Head(uriSuffix, content, null, callContext);
		public string Head(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, ICallContext callContext = null) => TextOf(Head(uriSuffix, content, additionalHeaders, null, callContext));
		public IRestResponse Head(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true) => Send(HttpConstants.HEAD, uriSuffix, content, additionalHeaders, parameters, callContext, serialize);
		public IRestResponse Head(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true) => Head(uriSuffix, content, additionalHeaders, parameters, null, serialize);

		public string Options(string uriSuffix, object content, ICallContext callContext = null) => Options(uriSuffix, content, null, callContext);
		public string Options(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, ICallContext callContext = null) => TextOf(Options(uriSuffix, content, additionalHeaders, null, callContext));
		public IRestResponse Options(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true) => Send(HttpConstants.OPTIONS, uriSuffix, content, additionalHeaders, parameters, callContext, serialize);
		public IRestResponse Options(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true) => Options(uriSuffix, content, additionalHeaders, parameters, null, serialize);

		public void PostAsync<T>(string uriSuffix, T content, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => SendAsync(HttpConstants.POST, uriSuffix, content, successCallback, errorCallback, callFlags, additionalHeaders, callContext);
		public void PostAsync<T>(Uri uri, T content, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => SendAsync(HttpConstants.POST, uri.AbsoluteUri, content, successCallback, errorCallback, callFlags, additionalHeaders, callContext);
		public void PutAsync<T>(string uriSuffix, T content, Action successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => PutAsync(uriSuffix, content, text => successCallback(), errorCallback, callFlags, additionalHeaders, callContext);
		public void PutAsync<T>(string uriSuffix, T content, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => SendAsync(HttpConstants.PUT, uriSuffix, content, successCallback, errorCallback, callFlags, additionalHeaders, callContext);
		public void PatchAsync<T>(string uriSuffix, T content, Action successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => PatchAsync(uriSuffix, content, text => successCallback(), errorCallback, callFlags, additionalHeaders, callContext);
		public void PatchAsync<T>(string uriSuffix, T content, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => SendAsync("PATCH", uriSuffix, content, successCallback, errorCallback, callFlags, additionalHeaders, callContext);
		public void GetAsync(string uriSuffix, Action<IRestResponse> successCallback, Action<Exception> errorCallback, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => GetAsync(uriSuffix, null, successCallback, errorCallback, additionalHeaders, callContext);
		public void GetAsync(string uriSuffix, string filter, Action<IRestResponse> successCallback, Action<Exception> errorCallback, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => RunAsync(() => Get(uriSuffix, filter, additionalHeaders, callContext), successCallback, errorCallback);
		public void DeleteAsync(string uriSuffix, Action successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => DeleteAsync<object>(uriSuffix, null, successCallback, errorCallback, callFlags, additionalHeaders, callContext);
		public void DeleteAsync(string uriSuffix, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => DeleteAsync<object>(uriSuffix, null, successCallback, errorCallback, callFlags, additionalHeaders, callContext);
		public void DeleteAsync<T>(string uriSuffix, T content, Action successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => DeleteAsync(uriSuffix, content, text => successCallback(), errorCallback, callFlags, additionalHeaders, callContext);
		public void DeleteAsync<T>(string uriSuffix, T content, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null) => SendAsync(HttpConstants.DELETE, uriSuffix, content, successCallback, errorCallback, callFlags, additionalHeaders, callContext);

		public object Deserialize(string s, Type t) => Deserialize(s, t, HttpConstants.CONTENT_TYPE_JSON);

		public object Deserialize(string s, Type t, string contentType) => ContentTypeSerializers.GetSerializerByContentType(contentType).Deserialize(s, t);

		private void SendAsync<T>(string method, string uriSuffix, T content, Action<string> successCallback, Action<Exception> errorCallback, RESTCallFlags callFlags, IDictionary<string, string> additionalHeaders, ICallContext callContext)
		{
			var contractResolver = callFlags.HasFlag(RESTCallFlags.UseDefaultContractResolver) ? new DefaultContractResolver() : _contractResolver;
			RunAsync(() => TextOf(Send(method, uriSuffix, content, additionalHeaders, null, callContext, !callFlags.HasFlag(RESTCallFlags.DoNotSerialize), contractResolver)), successCallback, errorCallback);
		}

		private static void RunAsync<TResult>(Func<TResult> call, Action<TResult> successCallback, Action<Exception> errorCallback)
		{
			Task.Run(call).ContinueWith(task =>
			{
				if (task.IsFaulted)
				{
					errorCallback(task.Exception.InnerException);
				}
				else
				{
					successCallback(task.Result);
				}
			});
		}

		/// <summary>
		/// The response text of a call that succeeded (a 2xx status); else a RESTClientException with
		/// the response.
		/// </summary>
		private static string TextOf(IRestResponse response)
		{
			if (response.ExceptionAsString != null || (int)response.StatusCode >= 300)
			{
				throw new RESTClientException(() => "REST call failed", (RestResponse)response);
			}
			return response.ResponseString;
		}

		private IRestResponse Send(string method, string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, ICallContext callContext, bool serialize, IContractResolver contractResolver = null)
		{
			var xrfKey = new string(Enumerable.Range(0, 16).Select(i => XRF_KEY_CHARACTERS[_random.Next(XRF_KEY_CHARACTERS.Length)]).ToArray());
			var query = (parameters ?? new Dictionary<string, string>())
				.Select(parameter => Uri.EscapeDataString(parameter.Key) + "=" + Uri.EscapeDataString(parameter.Value))
				.Concat(new[] { XRF_KEY_NAME + "=" + xrfKey });
			var uri = new Uri(_baseUri, uriSuffix);
			uri = new Uri(uri.AbsoluteUri + (string.IsNullOrEmpty(uri.Query) ? "?" : "&") + string.Join("&", query));

			using (var webClient = new QSWebClient(_certSetup))
			{
				var headers = StaticHeaders.Concat(callContext.AsHeaders(StaticHeaders.Keys)).Concat(additionalHeaders ?? new Dictionary<string, string>());
				foreach (var header in headers)
				{
					webClient.Headers[header.Key] = header.Value;
				}
				webClient.Headers[HttpConstants.SELNETRO_XRF_HEADER] = xrfKey;
				webClient.Headers[HttpRequestHeader.Accept] = HttpConstants.CONTENT_TYPE_JSON;
				webClient.Encoding = System.Text.Encoding.UTF8;

				try
				{
					if (method == HttpConstants.GET)
					{
						var data = webClient.DownloadData(uri);
						return new RestResponse(new MemoryStream(data), webClient) { ResponseString = webClient.Encoding.GetString(data) };
					}
					webClient.Headers[HttpRequestHeader.ContentType] = HttpConstants.CONTENT_TYPE_JSON;
					var body = content == null ? string.Empty
						: serialize ? ContentTypeSerializers.JSON.Serialize(content, content.GetType(), contractResolver ?? _contractResolver)
						: content.ToString();
					return new RestResponse(webClient.UploadString(uri, method, body), webClient);
				}
				catch (WebException exception)
				{
					_log.Debug("REST call " + method + " " + uri + " failed", exception);
					string errorBody = null;
					if (exception.Response != null)
					{
						using (var reader = new StreamReader(exception.Response.GetResponseStream()))
						{
							errorBody = reader.ReadToEnd();
						}
					}
					return new RestResponse(errorBody, webClient, exception);
				}
			}
		}
	}
}
