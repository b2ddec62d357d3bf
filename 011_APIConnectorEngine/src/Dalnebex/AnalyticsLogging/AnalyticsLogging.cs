using APIConnectorInterfaces.Interfaces;

namespace APIConnectorEngine.Dalnebex.AnalyticsLogging
{
    /// <summary>
    /// Holds the session id and the global analytics sink.
    /// </summary>
    public class AnalyticsLogging
    {
        /// <summary>
        /// Fixed once per process, so every sink configured in this process gets the same session
        /// id.
        /// </summary>
        private static readonly string _session = System.Guid.NewGuid().ToString();
        private static IAnalyticsSink _GlobalSink = new DummyAnalyticsSink();

        public static string GetSessionID()
        {
            return _session;
        }

        /// <summary>
        /// Configures the given sink with the session id and makes it the global sink.
        /// </summary>
        /// <param name="sink"></param>
        public static void SetGlobalSink(IAnalyticsSink sink)
        {
            // The sink is configured before it becomes global, so it is never visible without a
            // session id; a null sink throws here.
            sink.Configure(_session);
            _GlobalSink = sink;
        }

        public static IAnalyticsSink GlobalSink
        {
            get
            {
                // A null field never arises through SetGlobalSink, which dereferences its argument
                // first.
                if (_GlobalSink == null)
                {
                    return new DummyAnalyticsSink();
                }
                else
                {
                    return _GlobalSink;
                }
            }
        }
    }
}
