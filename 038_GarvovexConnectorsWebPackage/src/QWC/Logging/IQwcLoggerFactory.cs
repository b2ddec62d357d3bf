/*
 * Supplies a base logger, a shared global logger, per-connector loggers and API usage trackers
 * scoped to an engine call context, and a call that shuts loggers down.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
    public interface IQwcLoggerFactory
    {
        ILogger BaseLogger { get; }
        IQwcLogger GlobalLogger { get; }
        IQwcLogger CreateConnectorLogger(string connectorId, EngineCallContext engineCallContext);

        IAPIUsageTracker CreateApiCallLogger(string connectorId, EngineCallContext engineCallContext);

        void ShutdownLoggers();
    }
}
