/*
 * Extends the WebSocket session with the HTTP request headers seen on the server side.
 */
using System;
using SelneTro.Common.Communication.Header;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public interface IServerWebSocketSession : IWebSocketSession, IDisposable
	{
		IHttpRequestHeaders RequestHeaders { get; }
	}
}
