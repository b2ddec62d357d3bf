/*
 * Canned HTTP response for tests: ReadString returns whatever was placed in StringResponse, and
 * header lookups search the settable Headers list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using APIConnectorInterfaces.HTTP_and_Authorisation;

namespace APIConnectorInterfaces.Implementations
{
    public class TestHttpHelperBasicResponse : IHttpHelperBasicResponse
    {
        public string StringResponse { get; set; }
        public WebResponse Response { get { throw new NotImplementedException(); } }
        public byte[] ReadBytes()
        {
            throw new NotImplementedException();
        }

        public string ReadString(string encoding = null)
        {
            // The encoding argument is ignored; the stored string comes back as is, or null if it
            // was never set.
            return StringResponse;
        }

        public IEnumerable<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();


        /// <summary>
        /// Shares storage with the Headers field, so setting either one changes what ResponseHeader
        /// searches.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ResponseHeaders { get { return Headers; } set { Headers = value; } }

        public string ResponseHeader(string key)
        {
            // Keys are compared exactly and case-sensitively. One match returns its value, no
            // match returns null, and two or more matches throw.
            if (Headers.Count(a => a.Key == key) == 1)
            {
                return Headers.First(a => a.Key == key).Value;
            }

            if (Headers.Count(a => a.Key == key) > 1)
            {
                throw new Exception("Not expecting more than one header with same key.");
            }

            return null;
        }

        public CookieContainer CookieContainer { get { throw new NotImplementedException(); } }

        public HttpStatusCode StatusCode { get; }

        public void Dispose()
        {
            
        }
    }
}
