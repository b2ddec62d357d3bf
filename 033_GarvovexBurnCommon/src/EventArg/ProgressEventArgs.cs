/*
 * Wraps one integer progress value, set at construction, as an event argument.
 */
namespace Garvovex.Burn.Common.EventArg
{
    public class ProgressEventArgs : System.EventArgs
    {
        public int ProgressValue { get; set; }

        public ProgressEventArgs(int progressValue)
        {
            ProgressValue = progressValue;
        }
    }
}
