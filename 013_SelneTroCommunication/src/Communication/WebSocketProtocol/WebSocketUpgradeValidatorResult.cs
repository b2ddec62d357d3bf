/*
 * Holds an upgrade validator's verdict and, on rejection, the error response's status and message.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class WebSocketUpgradeValidatorResult
    {
        public bool Ok { get; set; }

        public int StatusCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
