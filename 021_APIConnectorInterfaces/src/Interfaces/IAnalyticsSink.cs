/*
 * Defines the kinds of global analytics event and a sink contract. The sink is configured with a
 * session id, logs data requests, table loads, global events and errors, and flushes any pending
 * entries.
 */
namespace APIConnectorInterfaces.Interfaces
{
    public enum eEvents
    {
        Started,
        LicInstalled,
        ServerSideError,
        DownloadConnector,
        DownloadUpdate,
        DownloadSettings,
        TableUsage,
        Error,
    }

    public interface IAnalyticsSink
    {
        void Configure(string sessionId);

        void LogDataRequestEvent(string providerName, string category, string label);

         void LogDataRequestTableLoad(string providerName, string tableName, string extraInfo);
        void LogGlobalEvent(eEvents evt);
        void LogError(string msg);
        void FlushRemaining();
    }
}
