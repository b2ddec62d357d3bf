namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using System;

    /// <summary>
    /// Disposing the session has to release the underlying socket, since it implements IDisposable.
    /// </summary>
    public interface IWebSocketSession : IDisposable
    {
        /// <summary>
        /// Sends the asynchronous.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="onComplete">Action when completed</param>
        /// <param name="onError">Action in case of an error</param>
        void SendAsync(string message, Action onComplete = null, Action<Exception> onError = null);

        /// <summary>
        /// Sends the asynchronous.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <param name="onComplete">Action when completed</param>
        /// <param name="onError">Action in case of an error</param>
        void SendAsync(Frame frame, Action onComplete = null, Action<Exception> onError = null);

        /// <summary>
        /// Subscribes to messages on the websocket and delegates it to the delegate when received.
        /// Send messages (Close, Ping, Pong) are handled and not passed to this subscriber.
        /// OnComplete is ignored since a websocket always wants more data.
        /// </summary>
        /// <param name="onMessage">Action on message received</param>
        /// <param name="onError">Action in case of an error</param>
        void SetupSubscription(Action<string> onMessage, Action<Exception> onError = null);

        /// <summary>
        /// Subscribes to messages and delegates it to the delegate when received, only with Pong messages
        /// </summary>
        /// <param name="onMessage">Action on pong message received</param>
        /// <param name="onError">Action in case of an error</param>
        void SetupPongSubscription(Action<string> onMessage, Action<Exception> onError = null);
    }
}
