using APIConnectorInterfaces;
using GarvovexView.Qvx.QvxLibrary;
using System;
using System.Xml;
using log4net.Layout;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	/// <summary>
	/// Writes each event as a LogEntry element whose children are the fields.
	/// </summary>
	public class CustomXmlLayout : XmlLayoutBase
	{
		protected override void FormatXml(XmlWriter writer, log4net.Core.LoggingEvent loggingEvent)
		{
			try
			{
				writer.WriteStartElement("LogEntry");
				WriteElement(writer, "TimeStamp", loggingEvent.TimeStamp.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS));
				WriteElement(writer, "Thread", loggingEvent.ThreadName);
				WriteElement(writer, "Level", loggingEvent.Level.ToString());

				if (loggingEvent is CustomXmlLoggingEvent xmlLoggingEvent)
				{
					foreach (var kvp in xmlLoggingEvent.AdditionalInfo)
					{
						// Let's be sure to not log entries with empty names. They're not power queryable, and tend to cause
						// front-end issues.
						if (!String.IsNullOrWhiteSpace(kvp.Key))
						{
							// Keys become element names, so they are encoded into valid XML names.
							WriteElement(writer, XmlConvert.EncodeLocalName(kvp.Key), kvp.Value);
						}						
					}
				}
				else
				{
					DebugHelper.Fail($"Unexpected LoggingEvent type '{loggingEvent.GetType()}'");
				}

				WriteElement(writer, "Message", loggingEvent.RenderedMessage);
				WriteElement(writer, "Exception", loggingEvent.ExceptionObject?.ToString());
			}
			finally
			{
				// Closes LogEntry even when a child write throws.
				writer.WriteEndElement();
			}
		}

		private static void WriteElement(XmlWriter writer, string elementName, string elementValue)
		{
			DebugHelper.Assert(!String.IsNullOrWhiteSpace(elementName));
			writer.WriteStartElement(elementName);
			writer.WriteString(elementValue);
			writer.WriteEndElement();
		}
	}
}
