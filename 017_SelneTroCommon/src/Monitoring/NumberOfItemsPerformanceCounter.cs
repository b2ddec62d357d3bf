/*
 * Performance counter preset to the NumberOfItems32 type, with its category and name from the
 * constructor and everything else inherited.
 */
using System.Diagnostics;

namespace SelneTro.Common.Monitoring
{
	public class NumberOfItemsPerformanceCounter : AbstractPerformanceCounter
	{
		public NumberOfItemsPerformanceCounter(string category, string counterName)
		{
			Category = category;
			Name = counterName;
			CounterType = PerformanceCounterType.NumberOfItems32;
		}
	}
}
