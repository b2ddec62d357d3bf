/*
 * Identifies four counters by name; the members take implicit values 0 to 3, so reordering them
 * changes those numbers.
 */
namespace SelneTro.Common.Monitoring
{
    public enum CommonPerformanceCounterName
    {
        HttpConnection_ThreadPool_TotalThreadCount,
        HttpConnection_ThreadPool_ActiveThreadCount,
        HttpConnection_ThreadPool_RequestQueueSize,
        HttpConnection_ThreadPool_CompletedRequestsPerSecond
    }
}
