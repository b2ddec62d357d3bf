/*
 * Pairs a button action with a UI configuration in one message.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Messaging
{
    public class InputMessage
    {
        public ButtonEnum Action { get; set; }

        public IUiConfig Config { get; set; }
    }
}
