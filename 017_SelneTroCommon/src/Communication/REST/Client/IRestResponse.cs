/*
 * Read-only result of a REST call: the originating request, status, headers, any exception in
 * three text forms, and a body as either a stream or a string, with flags showing which arrived.
 */
using System.IO;
using System.Net;

namespace SelneTro.Common.Communication.REST.Client
{
	public interface IRestResponse
	{
        IRestRequest Request { get; }

        HttpStatusCode StatusCode { get; }

		string StatusDescription { get; }

        string ExceptionMessage { get; }

        string ExceptionStackTrace { get; }

        string ExceptionAsString { get; }

        WebHeaderCollection Headers { get; }

		Stream ResponseStream { get; }

		string ResponseString { get; }

		bool GotStream { get; }

		bool GotString { get; }

		bool GotResponse { get; }
	}
}
