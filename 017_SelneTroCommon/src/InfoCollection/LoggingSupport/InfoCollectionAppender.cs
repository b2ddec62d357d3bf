/*
 * Forwards log4net events to the info collector under the "Logging" namespace. The constructor
 * fetches a Lazy<IInfoCollector> from the log4net repository properties under the interface's type
 * name, so that object must be stored there before log4net creates the appender. Each event
 * becomes logger, level and message points, plus exception message and stack trace points when an
 * exception is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTro.Common.InfoCollection;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.InfoCollection.LoggingSupport
{
	public class InfoCollectionAppender : AppenderSkeleton, IInfoCollectionAppender
	{
		private readonly Lazy<IInfoCollector> _infoCollectorProvider;

		/// <summary>
		/// This XML configures the appender with a warn threshold, so only Warn and higher events
		/// reach Append.
		/// </summary>
		public string InfoCollectionAppenderXml => "<appender name=\"" + typeof(InfoCollectionAppender).Name + "\" type=\"" + typeof(InfoCollectionAppender).FullName + "\">" + "<param name=\"threshold\" value=\"warn\" />" + "<layout type=\"log4net.Layout.SimpleLayout\"/>" + "</appender>";

		public string LogManagerRepositoryInfoCollectorName => typeof(IInfoCollector).Name;

		public InfoCollectionAppender()
		{
			// The as cast yields null when the property is missing or holds another type.
			_infoCollectorProvider = (LogManager.GetRepository().Properties[LogManagerRepositoryInfoCollectorName] as Lazy<IInfoCollector>);
		}

		protected override void Append(LoggingEvent loggingEvent)
		{
			IList<Infopoint> list = new List<Infopoint>
			{
				new Infopoint("Logger", loggingEvent.LoggerName),
				new Infopoint("Level", loggingEvent.Level.DisplayName),
				new Infopoint("Message", loggingEvent.MessageObject.ToString())
			};
			if (loggingEvent.ExceptionObject != null)
			{
				// The stack trace can be null for an exception that was never thrown. Infopoint
				// stores that as empty, and the container then drops the point.
				list.AddRange(new Infopoint[2]
				{
					new Infopoint("ExceptionMessage", loggingEvent.ExceptionObject.Message),
					new Infopoint("ExceptionStackTrace", loggingEvent.ExceptionObject.StackTrace)
				});
			}
			_infoCollectorProvider.Value.CollectInfo("Logging", list.ToArray());
		}
	}
}
