/*
 * Logging helpers. WrapLog runs an action and logs its success or failure, and AppendTrace logs a
 * message together with a filtered stack trace.
 */
using System;
using SelneTro.Logging;

namespace SelneTro.Common.Logging
{
	public static class LogExtension
	{
		//Quick wrapper to reduce the code in init and dispose and see that they are executed
		public static void WrapLog(this IQSLog log, string actionDescription, Action action)
		{             
			// The bool result is only a placeholder, so the void form can reuse the generic one.
			WrapLog<bool>(log, actionDescription, () =>
				{
					action();
					return false;
				});
		}

		public static T WrapLog<T>(this IQSLog log, string actionDescription, Func<T> action)
		{
			try
			{
				T res = action();
				log.Info(actionDescription + ": success");
				return res;
			}
			catch (Exception ex)
			{
				log.Error("When " + actionDescription + ": ", ex);
				// Rethrows with the original stack after logging, so callers still see the
				// failure.
				throw;
			}
		}

		public static void AppendTrace(this IQSLog log, string msg)
		{
			if (!log.IsDebugEnabled)
			{
				return;
			}

			// Splitting on both newline characters and removing empty entries handles CRLF line
			// endings.
			var stack = Environment.StackTrace.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			var trace = "";
			foreach (var item in stack)
			{
				if (!item.StartsWith("   at System", StringComparison.OrdinalIgnoreCase))
				{
					trace += Environment.NewLine + item;
				}
			}

			log.Debug(msg);
			log.Debug("   NOTE: Stack trace does not include System.*-calls" + trace);
		}
	}
}
