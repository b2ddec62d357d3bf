using System.Diagnostics;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// Debug-build assertions; the calls vanish from release builds.
    /// </summary>
    public static class DebugUtil
    {
        /// <summary>
        /// In builds without DEBUG the call is removed, and so is the evaluation of its arguments.
        /// Arguments must therefore carry no side effect that other code needs.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Assert(bool condition)
        {
            Debug.Assert(condition);
        }

        [Conditional("DEBUG")]
        public static void Assert(bool condition, string message)
        {
            Debug.Assert(condition, message);
        }

        [Conditional("DEBUG")]
        public static void Assert(bool condition, string message, string detailMessageFormat, params object[] args)
        {
            // args fill the placeholders of detailMessageFormat, as string.Format does.
            Debug.Assert(condition, message, detailMessageFormat, args);
        }
    }
}
