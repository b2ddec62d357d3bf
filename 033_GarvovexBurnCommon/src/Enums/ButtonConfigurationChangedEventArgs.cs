/*
 * Event arguments that carry a ButtonConfiguration; the constructor stores the given instance in a
 * public field that handlers can read or replace.
 */
using System;
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Enums
{
    public class ButtonConfigurationChangedEventArgs : EventArgs
    {

        public ButtonConfiguration ButtonConfiguration;

        public ButtonConfigurationChangedEventArgs(ButtonConfiguration buttonConfiguration)
        {
            ButtonConfiguration = buttonConfiguration;
        }

    }
}
