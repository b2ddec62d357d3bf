/*
 * Runs the HTTP upgrade handshake over an IAsyncStream. A client sends the request with key, host,
 * path and injected headers and gets response headers back. A server replies with either the
 * handshake response or an error response.
 */
using System;
using SelneTro.Common.Communication.Header;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public interface IWebSocketHandshake
	{
		void SendHandshakeResponse(IHeaderContainer requestHeaders, IAsyncStream clientStream, Action onComplete, Action<Exception> onError);
		void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, IAsyncStream clientStream, Action onComplete, Action<Exception> onError);
		void SendHandshakeRequest(string wsKey, string wsHost, IAsyncStream stream, IHeaderContainer injectHeaders, string path, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError);
	}
}
