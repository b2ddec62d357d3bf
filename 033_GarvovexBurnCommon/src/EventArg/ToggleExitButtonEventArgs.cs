/*
 * Wraps one flag, set at construction, telling subscribers whether the exit button is enabled.
 */
namespace Garvovex.Burn.Common.EventArg
{
    public class ToggleExitButtonEventArgs : System.EventArgs
    {
        public bool Enabled { get; set; }

        public ToggleExitButtonEventArgs(bool enabled)
        {
            Enabled = enabled;
        }
    }
}
