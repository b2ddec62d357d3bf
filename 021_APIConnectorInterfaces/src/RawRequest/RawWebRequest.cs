/*
 * Wraps an HttpWebRequest and opens its request stream at construction, so request headers must be
 * set before the wrapper is built. Dispose closes only that stream, leaving any response from
 * GetResponse to the caller.
 */
using System;
using System.IO;
using System.Net;

namespace APIConnectorInterfaces.RawRequest
{
	public class RawWebRequest : IRawRequest, IDisposable
	{
		readonly HttpWebRequest _httpWebRequest;
		readonly Stream _stream;
		bool _disposed;

		public RawWebRequest(HttpWebRequest httpWebRequest)
		{
			_httpWebRequest = httpWebRequest;
			_stream = _httpWebRequest.GetRequestStream();
		}

		public Stream GetStream()
		{
			return _stream;
		}

		public HttpWebRequest GetRequest()
		{
			return _httpWebRequest;
		}

		public WebResponse GetResponse()
		{
			return _httpWebRequest.GetResponse();
		}

		public void Dispose()
		{
			_stream.Dispose();
			_disposed = true;
		}
	}
}
