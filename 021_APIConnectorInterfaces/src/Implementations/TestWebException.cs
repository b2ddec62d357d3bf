/*
 * Web exception for tests. One constructor attaches a TestWebResponse holding a body, status code
 * and content type; the other carries only a message.
 */
using System.Collections.Generic;
using System.Net;

namespace APIConnectorInterfaces.Implementations
{
    public class TestWebException : WebException
    {
        public IEnumerable<KeyValuePair<string, string>> Headers;

        /// <summary>
        /// The int status is cast straight to HttpStatusCode, so 404 becomes NotFound, and the
        /// exception status is UnknownError.
        /// </summary>
        public TestWebException(string errorMsg, string responseBody, int statusCode, string contentType = "application/json;charset=utf-8") :
            base(errorMsg, null, WebExceptionStatus.UnknownError, new TestWebResponse(responseBody) { StatusCode = (HttpStatusCode)statusCode, ContentType = contentType })
        {
        }

        public TestWebException(string errorMsg) : base(errorMsg, null)
        {
        }
    }
}
