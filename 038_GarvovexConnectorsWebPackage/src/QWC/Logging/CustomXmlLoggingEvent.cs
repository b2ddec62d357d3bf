/*
 * Adds a string dictionary of extra fields to a log4net event. CustomXmlLayout writes each field
 * as its own XML element.
 */
using System;
using System.Collections.Generic;
using log4net.Core;
using log4net.Repository;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	public class CustomXmlLoggingEvent : LoggingEvent
	{
		public IDictionary<string, string> AdditionalInfo { get; }

		public CustomXmlLoggingEvent(Type type,
									 ILoggerRepository repository,
									 Level level,
									 string message,
									 Exception exception,
									 IDictionary<string, string> additionalInfo)
			: base(type,
				repository,
				"CustomLogger",
				level,
				message, // This turns into 'Message'
				exception // This turns into 'Exception'
			)
		{
			// An empty dictionary stands in for null so CustomXmlLayout's loop needs no null
			// check.
			if (additionalInfo == null)
			{
				additionalInfo = new Dictionary<string, string>();
			}

			AdditionalInfo = additionalInfo;
		}
	}
}
