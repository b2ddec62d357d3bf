/*
 * Read-only view of a sent request: its HTTP method, target URI and headers. The method may be
 * null when only a URI is known.
 */
using System;
using System.Net;

namespace SelneTro.Common.Communication.REST.Client
{
	public interface IRestRequest
	{
		string Method { get; }

		Uri Uri { get; }

		WebHeaderCollection Headers { get; }
	}
}
