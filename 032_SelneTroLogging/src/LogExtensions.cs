/*
 * Extension methods that flatten an exception and its InnerException chain into one string. Each
 * deeper level is prepended with a CRLF separator, so the innermost exception comes first and the
 * outermost last. A null exception gives an empty string.
 */
using System;

namespace SelneTro.Logging
{
    public static class LogExtensions
    {
        public static string GetCompleteMessage(this Exception ex)
        {
            if (ex == null) return string.Empty;

            var message = ex.Message;

            while (ex.InnerException != null)
            {
                ex = ex.InnerException;

                // Prepending puts the deepest message on top: for A wrapping B wrapping C the
                // result is C, B, A, one per line.
                message = $"{ex.Message}\r\n{message}";
            }

            return message;
        }

        public static string GetCompleteStackTrace(this Exception ex)
        {
            if (ex == null) return string.Empty;

            // StackTrace is null for an exception that was never thrown; the marker keeps one
            // entry per level in the chain.
            var stackTrace = ex.StackTrace ?? "NO-STACKTRACE";

            while (ex.InnerException != null)
            {
                ex = ex.InnerException;

                stackTrace = $"{ex.StackTrace ?? "NO-STACKTRACE"}\r\n{stackTrace}";
            }

            return stackTrace;
        }
    }
}
