/*
 * Describes a single counter identified by a category and a name, typed by a System.Diagnostics
 * PerformanceCounterType, with calls to set, increment, decrement and read its long value.
 */
namespace SelneTro.Common.Monitoring
{
    using System.Diagnostics;

    public interface IPerformanceCounter
    {
        string Category { get; set; }

        string Name { get; set; }

        PerformanceCounterType CounterType { get; set; }

        void Init();

        void Update(long value);

        void IncrementBy(int value);

        void DecrementBy(int value);

        long GetValue();
    }
}
