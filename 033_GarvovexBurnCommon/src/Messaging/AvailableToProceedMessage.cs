/*
 * Carries a single settable flag, IsEnabled, as a message payload.
 */
namespace Garvovex.Burn.Common.Messaging
{
    public class AvailableToProceedMessage
    {
        public bool IsEnabled { get; set; }
    }
}
