namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using System;

    using Communication.Header;
    using Communication.Tcp;

    /// <summary>
    /// This interface understands and can perform a web socket handshake
    /// </summary>
    /// <remarks>
    /// This interface has no knowledge of the various web socket parts. It can send the
    /// initial request and it's up to the consumer of the interface to evaluate the response
    /// messages from the websocket server
    /// </remarks>
    public interface IWebSocketHandshake
    {
        /// <summary>
        /// Send a response to the client that the upgrade was accepted
        /// </summary>
        /// <param name="requestHeaders"> Request headers </param>
        /// <param name="clientStream"> Stream towards client </param>
        /// <param name="onComplete"> On complete action</param>
        /// <param name="onError"> On error action</param>
        void SendHandshakeResponse(IHeaderContainer requestHeaders, IAsyncStream clientStream, Action onComplete, Action<Exception> onError);

        /// <summary>
        /// Send a response to the client that the upgrade was not accepted with the error code/text supplied by the WebSocketUpgradeValidatorResult
        /// </summary>
        /// <param name="requestHeaders"> Request headers </param>
        /// <param name="validatorResult"> Validator output </param>
        /// <param name="clientStream"> Stream towards client </param>
        /// <param name="onComplete"> On complete action</param>
        /// <param name="onError"> On error action</param>
        void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, IAsyncStream clientStream, Action onComplete, Action<Exception> onError);

        /// <summary>
        /// Send a handshake/upgrade request to a websocket server
        /// </summary>
        /// <param name="wsKey">The web socket key to use</param>
        /// <param name="wsHost">The web socket host</param>
        /// <param name="stream">The stream towards the server</param>
        /// <param name="injectHeaders">Add external headers to the request</param>
        /// <param name="path">Specify path to web socket endpoint on server</param>
        /// <param name="onComplete">On complete action</param>
        /// <param name="onError">On error action</param>
        void SendHandshakeRequest(string wsKey, string wsHost, IAsyncStream stream, IHeaderContainer injectHeaders,
            string path, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError);
    }
}
