/*
 * Describes one WebSocket endpoint that reports whether it is a client, server or proxy. It sends
 * and reads frames through completion callbacks, raises events around frame traffic, and tracks
 * whether a close was sent or received. For the handshake, ClientHandshake yields the response
 * headers, while a server answers the request headers with either a handshake or an error response
 * built from a validator result.
 */
using System;
using System.Net;
using SelneTro.Common.Communication.Header;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public interface IWebSocket
	{
		bool IsClient { get; }
		bool IsServer { get; }
		bool IsProxy { get; }

		bool CloseSent { get; }
		bool CloseReceived { get; }

		EndPoint LocalEndPoint { get; }
		EndPoint RemoteEndPoint { get; }

		event EventHandler AboutToSendFrame;
		event EventHandler FrameSent;
		event EventHandler FrameRead;

		void SendClose(WebSocketCloseCode closeCode);

		void Send(Frame frame, Action onComplete, Action<Exception> onError);
		void Read(Action<Frame> onComplete, Action<Exception> onError);

		void ClientHandshake(string wsKey, string appSessionName, IHeaderContainer injectHeaders, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError);
		void SendHandshakeResponse(IHeaderContainer requestHeaders, Action onComplete, Action<Exception> onError);
		void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, Action onComplete, Action<Exception> onError);
	}
}
