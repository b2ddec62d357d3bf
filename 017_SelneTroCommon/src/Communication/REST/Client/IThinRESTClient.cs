/*
 * Minimal REST client contract with one method per HTTP verb. Each takes a URI suffix, extra
 * headers and parameters and returns an IRestResponse. Deserialize turns a response string into an
 * object of the requested type.
 */
using System.Collections.Generic;

namespace SelneTro.Common.Communication.REST.Client
{
	/// <summary>
	/// Thin RESTClient interface for mindless GET/PUT/POST/DELETE to server
	/// </summary>
	public interface IThinRESTClient
	{
		/// <summary>
		/// Match rest-style call GET/PUT etc.
		/// </summary>
		IRestResponse Get(string uriSuffix, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters);

		/// <summary>
		/// The serialize flag defaults to true; the fuller client contract states that non-string
		/// content is serialized before it is sent.
		/// </summary>
		IRestResponse Post(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true);
		IRestResponse Put(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true);
		IRestResponse Delete(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true);
		IRestResponse Head(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true);
		IRestResponse Options(string uriSuffix, object content, IDictionary<string, string> additionalHeaders, IDictionary<string, string> parameters, bool serialize = true);

		object Deserialize(string s, System.Type t);
		/// <summary>
		/// This overload also takes a content type, so the caller names the format of the string
		/// instead of leaving it to the single-argument overload.
		/// </summary>
		object Deserialize(string s, System.Type t, string contentType);
	}
}
