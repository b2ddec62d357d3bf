using APIConnectorInterfaces.Interfaces;

namespace APIConnectorEngine.Dalnebex.AnalyticsLogging
{
    /// <summary>
    /// Analytics sink that does nothing.
    /// </summary>
    public class DummyAnalyticsSink : IAnalyticsSink
    {
        public void Configure(string sessionId)
        {
        }

        public void LogDataRequestEvent(string providerName, string category, string label)
        {
        }


        public void LogDataRequestTableLoad(string providerName, string tableName, string extraInfo)
        {
        }

        public void LogGlobalEvent(eEvents evt)
        {
        }

        public void LogError(string msg)
        {
        }

        public void FlushRemaining()
        {
        }
    }
}
