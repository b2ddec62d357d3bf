/*
 * Wraps one ButtonEnum value, set at construction, as the NavigateTo argument of an event.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.EventArg
{
    public class NavigateToEventArgs : System.EventArgs
    {
        public ButtonEnum NavigateTo { get; set; }

        public NavigateToEventArgs(ButtonEnum navigateTo)
        {
            NavigateTo = navigateTo;
        }
    }
}
