namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using System;
    using System.Net;

    using Communication.Header;

    /// <summary>
    /// Implements necessary functionality to manage a websocket session
    /// </summary>
    public interface IWebSocket
    {
        /// <summary>
        /// Gets a value indicating whether this instance is a client
        /// </summary>
        bool IsClient { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is a server
        /// </summary>
        bool IsServer { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is a proxy
        /// </summary>
        bool IsProxy { get; }

        /// <summary>
        /// Gets a value indicating whether the close was sent.
        /// </summary>
        bool CloseSent { get; }

        /// <summary>
        /// Gets a value indicating whether [close received].
        /// </summary>
        bool CloseReceived { get; }

        /// <summary>
        /// Gets the local end point
        /// </summary>
        EndPoint LocalEndPoint { get; }

        /// <summary>
        /// Gets the remote end point
        /// </summary>
        EndPoint RemoteEndPoint { get; }

        /// <summary>
        /// Event at the begin of sending a frame
        /// </summary>
        event EventHandler AboutToSendFrame;

        /// <summary>
        /// Event for when a frame has been sent
        /// </summary>
        event EventHandler FrameSent;

        /// <summary>
        /// Event for when a frame has been read
        /// </summary>
        event EventHandler FrameRead;

        /// <summary>
        /// Sends the close.
        /// </summary>
        void SendClose(WebSocketCloseCode closeCode);

        /// <summary>
        /// Send a frame telling the remote website what it supposed to know
        /// </summary>
        /// <param name="frame">The frame to send</param>
        /// <param name="onComplete">Action when completed</param>
        /// <param name="onError">Action in case of an error</param>
        void Send(Frame frame, Action onComplete, Action<Exception> onError);

        /// <summary>
        /// Gets the next request from the remote website
        /// </summary>
        /// <param name="onComplete">Action when completed</param>
        /// <param name="onError">Action in case of an error</param>
        void Read(Action<Frame> onComplete, Action<Exception> onError);

        /// <summary>
        /// Do the web socket client handshake with the server
        /// </summary>
        /// <param name="wsKey">The web socket key to use</param>
        /// <param name="appSessionName">Session name</param>
        /// <param name="injectHeaders">Add external headers to the request</param>
        /// <param name="onComplete">Action when completed</param>
        /// <param name="onError">Action in case of an error</param>
        void ClientHandshake(string wsKey, string appSessionName, IHeaderContainer injectHeaders,
            Action<IHttpResponseHeaders> onComplete, Action<Exception> onError);

        /// <summary>
        /// Send a response to the client that the upgrade was accepted
        /// </summary>
        /// <param name="requestHeaders"> Request headers </param>
        /// <param name="onComplete"> On complete action</param>
        /// <param name="onError"> On error action</param>
        void SendHandshakeResponse(IHeaderContainer requestHeaders, Action onComplete, Action<Exception> onError);

        /// <summary>
        /// Send a response to the client that the upgrade was not accepted with the error code/text supplied by the WebSocketUpgradeValidatorResult
        /// </summary>
        /// <param name="requestHeaders"> Request headers </param>
        /// <param name="validatorResult"> Validator output </param>
        /// <param name="onComplete"> On complete action</param>
        /// <param name="onError"> On error action</param>
        void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, Action onComplete, Action<Exception> onError);
    }
}
