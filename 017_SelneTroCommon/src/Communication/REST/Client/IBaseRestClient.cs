using System;
using System.Collections.Generic;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Communication.Communication;

namespace SelneTro.Common.Communication.REST.Client
{
	/// <summary>
	/// Full-fledged RESTClient interface for all serializations and smartness
	/// </summary>
	public interface IBaseRESTClient : IThinRESTClient
	{
		/// <summary>
		/// Post messages to the service, using headers in StaticHeaders + additionalHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
		/// <returns>response from server (using headers in StaticHeaders + additionalHeaders)</returns>
        string Post(string uriSuffix, object content, ICallContext callContext = null);

		/// <summary>
		/// Post messages to the service, using headers in StaticHeaders + additionalHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
		/// <param name="additionalHeaders">any additional headers used (not part of staticHeaders)</param>
		/// <returns>response from server</returns>
        string Post(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
	        ICallContext callContext = null);
        
        /// <summary>
        /// Fullest Post overload; returns the whole response, not just the body. Set serialize to
        /// false to send string content as is.
        /// </summary>
        IRestResponse Post(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
	        IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true);

        /// <summary>
		/// Get something from the server, using headers in StaticHeaders + additionalHeaders.
		/// </summary>
        IRestResponse Get(string uriSuffix, string filter = null, ICallContext callContext = null);

        /// <summary>
        /// Same as Get with a filter, plus headers for this call only.
        /// </summary>
        IRestResponse Get(string uriSuffix, string filter, IDictionary<string, string> additionalHeaders,
	        ICallContext callContext = null);

        /// <summary>
        /// Parameters are for the request itself, not headers.
        /// </summary>
        IRestResponse Get(string uriSuffix, IDictionary<string, string> parameters, ICallContext callContext = null);

        /// <summary>
        /// Headers and parameters are both given, and the call context has no default.
        /// </summary>
        IRestResponse Get(string uriSuffix, IDictionary<string, string> additionalHeaders,
	        IDictionary<string, string> parameters, ICallContext callContext);
        
		/// <summary>
		/// Put messages to the service, using headers in StaticHeaders + additionalHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
		/// <returns>response from server (using headers in StaticHeaders + additionalHeaders)</returns>
		string Put(string uriSuffix, object content, ICallContext callContext = null);

		/// <summary>
		/// Put messages to the service, using headers in StaticHeaders + additionalHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// 
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
		/// <param name="additionalHeaders">any additional headers used (not part of staticHeaders)</param>
        /// <param name="callContext">context for the call</param>
		/// <returns>response from server (using headers in StaticHeaders + additionalHeaders)</returns>
		string Put(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
            ICallContext callContext = null);

		/// <summary>
		/// Fullest Put overload; returns status, headers and body together.
		/// </summary>
		IRestResponse Put(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
			IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true);


		/// <summary>
		/// Delete messages to the service, using headers in StaticHeaders + additionalHeaders
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
        void Delete(string uriSuffix, object content, ICallContext callContext = null);

		/// <summary>
		/// Delete messages to the service, using headers in StaticHeaders + additionalHeaders
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="additionalHeaders">any additional headers used (not part of staticHeaders)</param>
        /// <param name="callContext">context for the call</param>
		void Delete(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
            ICallContext callContext = null);

		/// <summary>
		/// Fullest Delete overload; unlike the void forms it returns the response.
		/// </summary>
		IRestResponse Delete(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
            IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true);

		/// <summary>
		/// Head messages to the service, using headers in StaticHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// (headers willl be returned from last request)
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
        /// <param name="callContext">context for the call</param>
		string Head(string uriSuffix, object content, ICallContext callContext = null);

		/// <summary>
		/// Head messages to the service, using headers in StaticHeaders + additionalHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// headers willl be returned from last request)
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
		/// <param name="additionalHeaders">any additional headers used (not part of staticHeaders)</param>
        /// <param name="callContext">context for the call</param>
		string Head(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
            ICallContext callContext = null);

		/// <summary>
		/// Fullest Head overload; the headers are in the response instead of being taken from the
		/// last request.
		/// </summary>
		IRestResponse Head(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
			IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true);

		/// <summary>
		/// Options messages to the service, using headers in StaticHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// (headers willl be returned from last request)
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
        /// <param name="callContext">context for the call</param>
		string Options(string uriSuffix, object content, ICallContext callContext = null);

		/// <summary>
		/// Options messages to the service, using headers in StaticHeaders + additionalHeaders
		/// content is serialized (if not a string)
		/// response from server needs to be deserialized
		/// headers willl be returned from last request)
		/// </summary>
		/// <param name="uriSuffix">e.g. repository.svc/types</param>
		/// <param name="content">data to send (will be serialized)</param>
		/// <param name="additionalHeaders">any additional headers used (not part of staticHeaders)</param>
        /// <param name="callContext">context for the call</param>
		string Options(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
            ICallContext callContext = null);

		/// <summary>
		/// Fullest Options overload, with the same contract as the other full overloads.
		/// </summary>
		IRestResponse Options(string uriSuffix, object content, IDictionary<string, string> additionalHeaders,
			IDictionary<string, string> parameters, ICallContext callContext, bool serialize = true);

		/// <summary>
		/// Async forms report either to successCallback with the response body or to errorCallback,
		/// never to both.
		/// </summary>
		void PostAsync<T>(string uriSuffix, T content, System.Action<string> successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		/// <summary>
		/// Takes a full URI instead of a suffix on the client's base URI.
		/// </summary>
		void PostAsync<T>(Uri uri, T content, System.Action<string> successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);

		/// <summary>
		/// The callback with no arguments is for callers that do not need the response body.
		/// </summary>
		void PutAsync<T>(string uriSuffix, T content, System.Action successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		void PutAsync<T>(string uriSuffix, T content, System.Action<string> successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);

		/// <summary>
		/// Patch exists only in async form; there is no sync overload.
		/// </summary>
		void PatchAsync<T>(string uriSuffix, T content, System.Action successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		void PatchAsync<T>(string uriSuffix, T content, System.Action<string> successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);

		/// <summary>
		/// Get gives the whole response to the callback, not just a string.
		/// </summary>
		void GetAsync(string uriSuffix, System.Action<IRestResponse> successCallback, System.Action<Exception> errorCallback, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		void GetAsync(string uriSuffix, string filter, System.Action<IRestResponse> successCallback, System.Action<Exception> errorCallback, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);

		/// <summary>
		/// Delete with no body.
		/// </summary>
		void DeleteAsync(string uriSuffix, System.Action successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		void DeleteAsync(string uriSuffix, System.Action<string> successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);

		/// <summary>
		/// Delete with a body; flags control how that body is serialized.
		/// </summary>
		void DeleteAsync<T>(string uriSuffix, T content, System.Action successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		void DeleteAsync<T>(string uriSuffix, T content, System.Action<string> successCallback, System.Action<Exception> errorCallback, RESTCallFlags callFlags = RESTCallFlags.None, IDictionary<string, string> additionalHeaders = null, ICallContext callContext = null);
		/// <summary>
		/// Static headers used in all requests
		/// </summary>
		IDictionary<string, string> StaticHeaders { get; }

		/// <summary>
		/// Indicate that the userdirectory and id is known. This is done to avoid untrusted parties inventing these headers
		/// on requests they receive.
		/// </summary>
		void SetGarvovexUserHeader(string userDirectory, string userId);
	}
}
