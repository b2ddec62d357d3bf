/*
 * Wraps a web response and its body stream, hands out that one stream, and disposes both together.
 */
using System.IO;
using System.Net;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.RawResponse
{
    public class RawWebResponse : IRawResponse
    {
        public RawWebResponse(WebResponse response)
        {
            _response = response;
            // The stream is taken once here, so GetStream returns the same instance every time.
            _stream = response.GetResponseStream();
        }

        private readonly WebResponse _response;
        private readonly Stream _stream;

        public void Dispose()
        {
            _stream.Dispose();
            // Disposes the stream, then the response; the stream from GetStream cannot be used
            // afterwards.
            _response.Dispose();
        }

        public Stream GetStream()
        {
            return _stream;
        }
    }
}
