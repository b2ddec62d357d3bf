using System;
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.EventArg
{
    /// <summary>
    /// Carries the button layout a page asks the main window to show.
    /// </summary>
    public class ButtonConfigChangedEventArgs : EventArgs
    {
        public ButtonConfigChangedEventArgs(ButtonConfig buttonConfig)
        {
            ButtonConfig = buttonConfig;
        }

        public ButtonConfig ButtonConfig { get; private set; }
    }
}
