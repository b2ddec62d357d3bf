using System;
using System.Collections.Generic;
using System.Net;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
	/// <summary>
	/// A fake version of the class used by <see cref="HttpHelperBasic"/> that can also be returned by an implementation of <see cref="IHttpHelper"/> from a request
	/// </summary>
	public interface IHttpHelperBasicResponse : IDisposable
	{
        /// <summary>
        /// Disposing the response releases the underlying WebResponse.
        /// </summary>
        WebResponse Response { get; }

        byte[] ReadBytes();
        /// <summary>
        /// A null encoding leaves the choice of encoding to the implementation.
        /// </summary>
        string ReadString(string encoding = null);
        IEnumerable<KeyValuePair<string, string>> ResponseHeaders { get; }

        /// <summary>
        /// Looks up a single response header by its key.
        /// </summary>
        string ResponseHeader(string key);

        CookieContainer CookieContainer { get; }

        HttpStatusCode StatusCode { get; }
	}
}
