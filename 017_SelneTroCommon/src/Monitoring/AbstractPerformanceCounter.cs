/*
 * Wraps a System.Diagnostics.PerformanceCounter that is created lazily on first use, and puts
 * every read and write of its raw value behind one lock per instance. Category and Name must be
 * set before the first access, because they are read when the counter is created.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Common.Monitoring
{
	public abstract class AbstractPerformanceCounter : IPerformanceCounter
	{
		private readonly object _counterLock = new object();
		private PerformanceCounter _counter;

		public string Category { get; set; }

		public string Name { get; set; }

		public PerformanceCounterType CounterType { get; set; }

		protected PerformanceCounter Counter
		{
			get
			{
				Init();

				return _counter;
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This kind of class typically lives throughout the lifetime of the process")]
		public void Init()
		{
			if (_counter == null)
			{
				// The counter is opened writable (readOnly false) and reset to 0 when it is first
				// created.
				_counter = new PerformanceCounter(Category, Name, false) { RawValue = 0 };
			}
		}

		public void Update(long value)
		{
			lock (_counterLock)
			{
				Counter.RawValue = value;
			}
		}

		public void IncrementBy(int value)
		{
			lock (_counterLock)
			{
				Counter.RawValue += value;
			}
		}

		public void DecrementBy(int value)
		{
			lock (_counterLock)
			{
				Counter.RawValue -= value;
			}
		}

		public long GetValue()
		{
			lock (_counterLock)
			{
				return Counter.RawValue;
			}
		}
	}
}
