/*
 * Close status codes carrying their RFC 6455 numbers, so casting a member to int gives the status
 * code; Unknown = 0 is not an RFC code.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    /// <summary>
    /// RFC 6455 section 5.5.1
    /// </summary>
    public enum WebSocketCloseCode
    {
        Unknown = 0,
        NormalClosure = 1000,
        GoingAway = 1001,
        ProtocolError = 1002,
        UnsupportedData = 1003,
        /// <summary>
        /// RFC 6455 reserves 1005, 1006 and 1015 for local reporting; they must not be sent in a
        /// Close frame.
        /// </summary>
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
