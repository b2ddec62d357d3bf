using System;
using System.Collections.Generic;
using APIConnectorInterfaces;
using log4net.Core;
using log4net.Layout;
using Newtonsoft.Json;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	/// <summary>
	/// Writes each log event as a single JSON object on its own line.
	/// </summary>
	public class CustomJsonLayout : LayoutSkeleton
	{
		public CustomJsonLayout()
		{
			// Setting false tells log4net this layout writes the exception itself, so it is not
			// added again.
			IgnoresException = false;
		}

		public override void ActivateOptions()
		{
			// Empty by design
		}

		public override void Format(System.IO.TextWriter writer, LoggingEvent loggingEvent)
		{
			// Any object used here must be serializable!
			var logAsDict = new Dictionary<string, object>
			{
				["TimeStamp"] = loggingEvent.TimeStamp.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS),
				["Thread"] = loggingEvent.ThreadName,
				["Level"] = loggingEvent.Level.ToString()
			};

			if (loggingEvent is CustomJsonLoggingEvent jsonLoggingEvent)
			{
				// Entries from AdditionalInfo can overwrite TimeStamp, Thread or Level, but are
				// then overwritten by Message and Exception.
				foreach (var kvp in jsonLoggingEvent.AdditionalInfo)
				{
					// Let's be sure to not log entries with empty names. They're not power queryable, and tend to cause
					// front-end issues.
					if (!String.IsNullOrWhiteSpace(kvp.Key))
					{
						logAsDict[kvp.Key] = kvp.Value;
					}
				}
			}
			else
			{
				// Other event types still get logged, only without extra fields.
				GarvovexView.Qvx.QvxLibrary.DebugHelper.Fail($"Unexpected LoggingEvent type '{loggingEvent.GetType()}'");
			}

			logAsDict["Message"] = loggingEvent.RenderedMessage;
			logAsDict["Exception"] = loggingEvent.ExceptionObject?.ToString();

			var logAsJson = JsonConvert.SerializeObject(logAsDict);
			writer.Write(logAsJson);
			writer.WriteLine();
		}
	}
}
