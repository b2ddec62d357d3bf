/*
 * Reads and changes counters keyed by CommonPerformanceCounterName, and also creates and removes
 * the underlying counters.
 */
namespace SelneTro.Common.Monitoring
{
    using System.Collections.Generic;

    public interface ICommonPerformanceCounterPool
    {
        IEnumerable<CommonPerformanceCounterName> CounterNames { get; }

        /// <summary>
        /// Get returns a long, but Update, Increment and Decrement take an int, so writes through
        /// this interface are limited to the int range.
        /// </summary>
        long Get(CommonPerformanceCounterName counterName);

        void Update(CommonPerformanceCounterName counterName, int value);

        void Increment(CommonPerformanceCounterName counterName, int amount = 1);

        void Decrement(CommonPerformanceCounterName counterName, int amount = 1);

        void CreatePerformanceCounters();

        void RemovePerformanceCounters();
    }
}
