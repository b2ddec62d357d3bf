/*
 * Performance counter preset to the AverageTimer32 type, with its category and counter name taken
 * from the constructor and all value handling inherited from the base class.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Monitoring
{
	public class AverageTimerPerformanceCounter : AbstractPerformanceCounter
	{
		public AverageTimerPerformanceCounter(string category, string counterName)
		{
			Category = category;
			Name = counterName;
			CounterType = PerformanceCounterType.AverageTimer32;
		}
	}
}
