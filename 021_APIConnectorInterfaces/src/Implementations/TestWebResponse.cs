/*
 * Web response for tests that serves a fixed string body as UTF-8 and exposes a settable content
 * type and status code.
 */
using System.IO;
using System.Net;
using System.Text;

namespace APIConnectorInterfaces.Implementations
{
    public class TestWebResponse : WebResponse
    {
        private readonly string _body;

        public TestWebResponse(string body)
        {
            _body = body;
        }

        public override WebHeaderCollection Headers
        {
            get
            {
                // Each read returns a new empty collection, so headers added to it do not persist.
                return new WebHeaderCollection();
            }
        }

        public override string ContentType { get; set; }

        public override Stream GetResponseStream()
        {
            if (_body == null)
            {
                return null;
            }
            // A fresh stream on every call, so each read starts at the first byte; a null body
            // gives a null stream.
            return new MemoryStream(Encoding.UTF8.GetBytes(_body));
        }

        public HttpStatusCode StatusCode { get; set; }
    }
}
