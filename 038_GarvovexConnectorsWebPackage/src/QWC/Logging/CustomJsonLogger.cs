/*
 * Uses CustomJsonLayout as the log4net layout and turns each Log call into a
 * CustomJsonLoggingEvent.
 */
using System;
using System.Collections.Generic;
using Garvovex.Connectors.SDK.Common.Logging;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	public class CustomJsonLogger : BaseLogger
	{
		protected override log4net.Layout.LayoutSkeleton GetLayout()
		{
			return new CustomJsonLayout();
		}

		public override void Log(
			Type type, 
			LoggingLevel level, 
			string message, 
			Exception exception, 
			IDictionary<string, string> additionalInfo = null)
		{
			// The custom event carries additionalInfo, which CustomJsonLayout reads to add extra
			// JSON properties.
			GetLog().Logger.Log(
				new CustomJsonLoggingEvent(
					type,
					log4net.LogManager.GetRepository(), 
					MapToLog4netLevel(level), 
					message, 
					exception, 
					additionalInfo));
		}
	}
}
