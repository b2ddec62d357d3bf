/*
 * A websocket session on the server side that also exposes the request headers.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using Communication.Header;

    public interface IServerWebSocketSession : IWebSocketSession
    {
        IHttpRequestHeaders RequestHeaders { get; }
    }
}
