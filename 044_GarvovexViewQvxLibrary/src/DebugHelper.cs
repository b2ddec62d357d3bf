using System.Diagnostics;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>Checks that break into a debugger in debug builds and are logged as errors always.</summary>
    public static class DebugHelper
    {
        public static void Fail(string message)
        {
            QvxLogger.Error("Debug check failed: " + message);
            Debug.Fail(message);
        }

        public static void Assert(bool condition, string message = null)
        {
            if (!condition) Fail(message ?? "Assertion failed.");
        }
    }
}
