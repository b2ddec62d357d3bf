/*
 * Performance counter contract: create the counters, remove them, and update them with a method
 * name, HTTP status code and elapsed milliseconds.
 */
using System.Net;

namespace SelneTro.Common.Communication.REST.Server.Monitoring
{
    public interface IRestPerformanceCounterPool
    {
        void UpdateHttpStatusCodeCounters(string method, HttpStatusCode statusCode, long elapsedMilliseconds);
        void CreatePerformanceCounters();
        void RemovePerformanceCounters();
    }
}
