/*
 * Creates a connection handler from a name, category, prefix, keyed request handlers and a worker
 * thread multiplier. Performance counters and response duplication default to off.
 */
using System.Collections.Generic;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpConnectionHandlerFactory
    {
        IHttpConnectionHandler Create(string connectionName, string connectionCategory, string prefix, 
            IEnumerable<KeyValuePair<string, IRequestHandler>> requestHandlers, int nWorkerThreadsMultiplier,
            bool usePerformanceCounters = false, bool useResponseDuplication = false);
    }
}
