using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    /// <summary>
    /// Part of the hack to track the QWCs which customers use
    /// </summary>
    public interface ITrackDataLoadRequest
    {
        /// <summary>
        /// Queues a provider/table request for logging; FlushRemaining writes out whatever is still
        /// queued.
        /// </summary>
        void QueueRequestForLogging(string provider, string table, string additionalParam = null);
        void FlushRemaining();
    }
}
