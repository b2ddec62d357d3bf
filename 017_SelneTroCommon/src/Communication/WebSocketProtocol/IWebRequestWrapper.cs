/*
 * Wraps an HTTP web request whose method, redirect and credential settings can be set. Its
 * response headers are then fetched through BeginGetResponse/EndGetResponseHeaders.
 */
using System;
using System.Net;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public interface IWebRequestWrapper
	{
		string Method { get; set; }
		bool AllowAutoRedirect { get; set; }
		bool UseDefaultCredentials { get; set; }

		IAsyncResult BeginGetResponse(AsyncCallback callback, object state);

		WebHeaderCollection EndGetResponseHeaders(IAsyncResult asyncObject);
	}
}
