/*
 * Keeps one items-count performance counter per CommonPerformanceCounterName value in a
 * service-specific category, and forwards get, update, increment and decrement calls to them.
 * Every operation is a no-op until CreatePerformanceCounters succeeds, and Get returns 0 in that
 * state. Failures never propagate: the first one logs a warning and sets a flag that silences
 * later warnings, and the next successful call clears the flag so that a new failure logs again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Monitoring
{
	public class CommonPerformanceCounterPool : AbstractPerformanceCounterPool, ICommonPerformanceCounterPool
	{
		private const string CATEGORY_NAME = @"Garvovex Sense <service-name> Service - Common";
		private const string CATEGORY_HELP = @"Performance Counters for common measures.";

		private readonly IDictionary<CommonPerformanceCounterName, IPerformanceCounter> _counters;

		private readonly string _categoryName;

		/// <summary>
		/// Set after a failure has been logged; it suppresses further warnings, not the counters
		/// themselves, and any success clears it.
		/// </summary>
		private bool _disableCounters;

		private bool _initialized;

		public CommonPerformanceCounterPool(Func<IQSLogManager> logManagerProvider, string serviceName) : base(logManagerProvider)
		{
			// Example: serviceName "Orders" turns the "<service-name> Service - Common" part into
			// "Orders Service - Common".
			_categoryName = CATEGORY_NAME.Replace("<service-name>", serviceName);	
			// The dictionary is keyed by every enum value, so the indexer lookups below find a
			// counter for any defined name.
			_counters = Enum.GetValues(typeof (CommonPerformanceCounterName))
				.Cast<CommonPerformanceCounterName>()
				.ToDictionary(name => name, name => (IPerformanceCounter)new NumberOfItemsPerformanceCounter(_categoryName, name.ToString()));
		}

		public IEnumerable<CommonPerformanceCounterName> CounterNames
		{
			get { return _counters.Keys; }
		}

		public long Get(CommonPerformanceCounterName counterName)
		{
			if (!_initialized)
			{
				return 0L;
			}

			try
			{
				var result = _counters[counterName].GetValue();

				_disableCounters = false;

				return result;
			}
			catch (Exception ex)
			{
				if (!_disableCounters)
				{
					_disableCounters = true;

					Log.Warn($"Could not get value of performance counter {counterName}, suppressing additional messages", ex);
				}

				// -1 tells callers that the read failed, as distinct from the 0 returned before
				// initialization.
				return -1L;
			}
		}

		public void Update(CommonPerformanceCounterName counterName, int value)
		{
			if (!_initialized)
			{
				return;
			}

			try
			{
				_counters[counterName].Update(value);

				_disableCounters = false;
			}
			catch (Exception ex)
			{
				if (_disableCounters)
				{
					return;
				}

				_disableCounters = true;

				Log.Warn($"Could not update performance counter {counterName}, suppressing additional messages", ex);
			}
		}

		public void Increment(CommonPerformanceCounterName counterName, int amount = 1)
		{
			if (!_initialized)
			{
				return;
			}

			try
			{
				_counters[counterName].IncrementBy(amount);

				_disableCounters = false;
			}
			catch (Exception ex)
			{
				if (_disableCounters)
				{
					return;
				}

				_disableCounters = true;

				Log.Warn($"Could not increment performance counter {counterName}, suppressing additional messages", ex);
			}
		}

		public void Decrement(CommonPerformanceCounterName counterName, int amount = 1)
		{
			if (!_initialized)
			{
				return;
			}

			try
			{
				_counters[counterName].DecrementBy(amount);

				_disableCounters = false;
			}
			catch (Exception ex)
			{
				if (_disableCounters)
				{
					return;
				}

				_disableCounters = true;

				Log.Warn($"Could not decrement performance counter {counterName}, suppressing additional messages", ex);
			}
		}

		public void CreatePerformanceCounters()
		{
			try
			{
				CategoryAndCountersSetup(_categoryName, CATEGORY_HELP, _counters.Values.ToList());

				foreach (var counter in _counters.Values)
				{
					counter.Init();
				}

				// Set only after the category setup and every counter's Init succeed, so a failure
				// leaves all operations as no-ops.
				_initialized = true;
			}
			catch (Exception ex)
			{
				_disableCounters = true;

				Log.Warn("Could not setup performance counters", ex);
			}
		}

		public void RemovePerformanceCounters()
		{
			try
			{
				// Deletion failures are logged and swallowed rather than thrown.
				DeleteCategory(_categoryName);
			}
			catch (Exception ex)
			{
				Log.Warn("Could not delete performance counters", ex);
			}
		}
	}
}
