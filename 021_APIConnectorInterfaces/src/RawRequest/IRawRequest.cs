/*
 * Disposable wrapper exposing an HTTP request, its request stream and its response.
 */
using System;
using System.IO;
using System.Net;

namespace APIConnectorInterfaces.RawRequest
{
	public interface IRawRequest : IDisposable
	{
		Stream GetStream();
		HttpWebRequest GetRequest();
		WebResponse GetResponse();
	}
}
