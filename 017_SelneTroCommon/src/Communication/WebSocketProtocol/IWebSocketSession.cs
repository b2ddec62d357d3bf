/*
 * Message-level session: sends text asynchronously and subscribes to incoming messages. Both
 * callbacks and the error handler default to null.
 */
using System;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public interface IWebSocketSession : IDisposable
	{
		void SendAsync (string message, Action onComplete = null, Action<Exception> onError = null);

		void SetupSubscription(Action<string> onMessage, Action<Exception> onError = null);
	}
}
