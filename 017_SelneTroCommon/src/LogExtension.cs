/*
 * WrapLog runs an action and logs success at Info, or logs the exception at Error and rethrows it.
 * AppendTrace writes a debug message followed by a filtered stack trace.
 */
using System;
using SelneTro.Logging;

namespace SelneTro.Common
{
    public static class LogExtension
    {
        public static void WrapLog(this IQSLog log, string actionDescription, Action action)
        {
            // Adapts the Action to the generic overload, and the dummy false result is discarded.
            WrapLog(log, actionDescription, () =>
            {
                action();
                return false;
            });
        }

        public static T WrapLog<T>(this IQSLog log, string actionDescription, Func<T> action)
        {
            try
            {
                var result = action();
                log.Info(actionDescription + ": success");
                return result;
            }
            catch (Exception e)
            {
                // The bare throw keeps the original stack trace, and success is logged only after
                // the action returns.
                log.Error("When " + actionDescription + ": ", e);
                throw;
            }
        }

        public static void AppendTrace(this IQSLog log, string msg)
        {
            if (log.IsDebugEnabled)
            {
                // Splits on CR and LF with empty entries dropped, so CRLF leaves no blank lines.
                // Frames beginning "   at System", in any letter case, are left out.
                var stackLines = Environment.StackTrace.Split(Environment.NewLine.ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries);
                var result = "";
                foreach (var stackLine in stackLines)
                    if (!stackLine.StartsWith("   at System", StringComparison.OrdinalIgnoreCase))
                        result += Environment.NewLine + stackLine;

                log.Debug(msg);
                log.Debug("   NOTE: Stack trace does not include System.*-calls" + result);
            }
        }


    }
}
