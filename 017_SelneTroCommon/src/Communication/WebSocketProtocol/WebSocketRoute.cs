/*
 * Internal enum of three WebSocket routes; Direct is zero and so the default.
 */
namespace SelneTro.Common.Communication.WebSocketProtocol
{
	enum WebSocketRoute
	{
		Direct,
		DirectToProxy,
		FollowProxyRedirect
	}
}
