/*
 * Specialises BaseLogger for XML output: GetLayout supplies CustomXmlLayout, and Log wraps every
 * entry in a CustomXmlLoggingEvent built on log4net's default repository, so the additionalInfo
 * pairs are carried in the event itself.
 */
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using Garvovex.Connectors.SDK.Common.Logging;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using System;
using System.Collections.Generic;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
    public class CustomXmlLogger : BaseLogger
    {
        protected override LayoutSkeleton GetLayout() => new CustomXmlLayout();

        public override void Log(Type type, LoggingLevel level, string message, Exception exception, IDictionary<string, string> additionalInfo = null)
        {
            LoggingEvent le = new CustomXmlLoggingEvent(type, log4net.LogManager.GetRepository(), MapToLog4netLevel(level), message, exception, additionalInfo);
            GetLog().Logger.Log(le);
        }
    }
}
