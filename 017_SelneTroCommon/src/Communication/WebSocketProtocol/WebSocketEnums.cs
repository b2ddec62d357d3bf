/*
 * Opcodes and close codes use the WebSocket protocol's numeric values; each Unknown member lies
 * outside them.
 */
namespace SelneTro.Common.Communication.WebSocketProtocol
{
	public enum WebSocketOpcode
	{
		Continue = 0x00,
		Text = 0x01,
		Binary = 0x02,
		Close = 0x08,
		Ping = 0x09,
		Pong = 0x0A,
		/// <summary>
		/// A frame's opcode field is four bits wide, so -1 can never come from the wire.
		/// </summary>
		Unknown = -1
	}

	public enum WebSocketCloseCode
	{
		Unknown = 0,
		NormalClosure = 1000,
		GoingAway = 1001,
		ProtocolError = 1002,
		UnsupportedData = 1003,
		NoStatusRcvd = 1005,
		AbnormalClosure = 1006,
		InvalidPayload = 1007,
		PolicyViolation = 1008,
		MessageTooBig = 1009,
		MandatoryExtension = 1010,
		InternalServerError = 1011,
		TlsHandshake = 1015
	}
}
