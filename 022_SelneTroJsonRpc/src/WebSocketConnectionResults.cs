namespace SelneTro.JsonRpc
{
    /// <summary>
    /// The outcome of IWebSocketSessionContainer.OpenAsync.
    /// </summary>
    public enum WebSocketConnectionResults
    {
        Connected,
        /// <summary>
        /// The session was already open when OpenAsync was called.
        /// </summary>
        AlreadyOpen,
        Failed,
        Cancelled,
        TimedOut
    }
}
