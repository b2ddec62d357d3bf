/*
 * Carries the outcome of an install to event subscribers: an integer Success value, the failing
 * MSI name, rollback and restart flags, a display message and an error type.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.EventArg
{
    public class InstallCompletedEventArgs : System.EventArgs
    {
        public int Success { get; set; }
        public string FailingMsiName { get; set; }
        public bool Rollback { get; set; }
        public string DisplayMessage { get; set; }
        public BootstrapperApplicationErrorTypes ErrorType { get; set; }
        public bool RequiresRestart { get; set; }
    }
}
