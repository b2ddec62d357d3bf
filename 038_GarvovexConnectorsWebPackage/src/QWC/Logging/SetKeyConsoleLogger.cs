using System;
using System.Collections.Generic;
using System.Text;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	/// <summary>
	/// Writes one line per log entry to the console; the level None writes nothing. additionalInfo
	/// is ignored.
	/// </summary>
	public class SetKeyConsoleLogger : ILogger
	{
		public void Log(Type type, LoggingLevel level, string message, Exception exception, IDictionary<string, string> additionalInfo = null)
		{
			if (level != LoggingLevel.None)
			{
				// Console.WriteLine doesn't write until we get a newline. That means the QEMU buffer on the SetKey side
				// doesn't get filled (the logging end waits forever for more console output before printing anything) and
				// never gets printed! By force-adding a newline we get console output in a timely fashion.
				var messageBuilder = new StringBuilder();
				messageBuilder.Append($"{level}: ");
				messageBuilder.Append(message);
				if (exception != null)
				{
					messageBuilder.Append($": {exception}");
				}

				Console.WriteLine(messageBuilder);
			}
		}

		public void Shutdown()
		{
			// Empty by design
		}
	}
}
