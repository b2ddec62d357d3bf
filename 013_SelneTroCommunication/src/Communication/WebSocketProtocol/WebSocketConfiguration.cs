/*
 * Holds the stream, upgrade request headers, role and header-parse settings that the WebSocket
 * constructor reads. The stream, headers and parse config must be non-null, and every value is
 * fixed once constructed.
 */
using System;
using SelneTro.Communication.Communication.Header;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class WebSocketConfiguration
    {
        public IAsyncStream AsyncStream { get; private set; }

        /// <summary>
        /// For a server the WebSocket constructor looks for Sec-WebSocket-Version here; a client
        /// must still pass a non-null container.
        /// </summary>
        public IHeaderContainer RequestHeaders { get; private set; }

        public bool IsClient { get; private set; }

        public ParseHeaderConfig ParseConfig { get; private set; }

        public WebSocketConfiguration(IAsyncStream asyncStream, IHeaderContainer requestHeaders, bool isClient, ParseHeaderConfig parseConfig)
        {
            if (asyncStream == null)
            {
                throw new ArgumentNullException("asyncStream");
            }

            if (requestHeaders == null)
            {
                throw new ArgumentNullException("requestHeaders");
            }

            if (parseConfig == null)
            {
                throw new ArgumentNullException("parseConfig");
            }

            this.AsyncStream = asyncStream;
            this.RequestHeaders = requestHeaders;
            this.IsClient = isClient;
            this.ParseConfig = parseConfig;
        }
    }
}
