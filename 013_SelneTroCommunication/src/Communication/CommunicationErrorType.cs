/*
 * Names the kinds of failure the communication layer can report: HTTP header size and format
 * problems, WebSocket handshake and frame protocol violations, and a received close message.
 */
namespace SelneTro.Communication.Communication
{
    public enum CommunicationErrorType
    {
        HttpHeaderTooLarge,
        MalformedRequestHeader,
        MalformedResponseHeader,
        WebSocketBadProtocolVersion,
        WebSocketBadResponseKey,
        WebSocketClosed,
        WebSocketConnectionNotAccepted,
        WebSocketNoMask,
        WebSocketReadOnClosed,
        WebSocketRsvSet,
        WebSocketSendOnClosed,
        WebSocketUnexpectedContinueFrame,
        WebSocketUnexpectedMask,
        WebSocketUnexpectedTextFrame,
        WebSocketUnknownOpcode,
        WebSocketUnsupportedBinaryFrame,
        CloseDataMessageReceived
    }
}
