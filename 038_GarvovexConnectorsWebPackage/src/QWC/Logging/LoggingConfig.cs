/*
 * Plain settings holder carrying two separate levels, the SDK LoggingLevel and the connector
 * eLogLevel, plus a pipe name, a logger type string and flags for API-call and GC logging.
 */
using log4net.Core;
using Garvovex.Connectors.SDK.Common;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
    public class LoggingConfig
    {
        public ExecutionMode ExecutionMode { get; set; }
        public LoggingLevel SdkLoggingLevel { get; set; }
        public APIConnectorInterfaces.eLogLevel LoggingLevel { get; set; }
        public string PipeName { get; set; }
        public string LoggingType { get; set; }
        public bool LogApiCalls { get; set; }
        public bool LogGc { get; set; }
    }
}
