/*
 * Frame opcodes with their RFC 6455 numbers; Unknown = -1 lies outside the 4-bit range 0 to 15.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    /// <summary>
    /// RFC 6455 section 5.2
    /// </summary>
    public enum WebSocketOpcode
    {
        Continue = 0,
        Text = 1,
        Binary = 2,
        Close = 8,
        Ping = 9,
        Pong = 10,
        Unknown = -1
    }
}
