namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	/// <summary>
	/// Cache counters from the health check, all cumulative since process launch.
	/// </summary>
	[ValueClass]
	public class CacheUsage : ICacheUsage
	{
		private int _hits;
		private int _lookups;
		/// <summary>
		/// Added plus replaced gives the total objects cached, e.g. 40 added and 10 replaced means
		/// 50.
		/// </summary>
		private int _added;
		private int _replaced;
		/// <summary>
		/// Held as int, so a cache that has taken more than about 2 GB of bytes exceeds this type.
		/// </summary>
		private int _bytes_added;

		/// <summary>
		/// Total number of cache hits since the process was launched
		/// </summary>
		[JsonProperty("qhits")]
		public int hits
		{
			get { return _hits; }
			set { _hits = value; }
		}

		/// <summary>
		/// Total number of cache lookups since the process was launched
		/// </summary>
		[JsonProperty("qlookups")]
		public int lookups
		{
			get { return _lookups; }
			set { _lookups = value; }
		}

		/// <summary>
		/// Total number of objects added to the cached
		/// </summary>
		[JsonProperty("qadded")]
		public int added
		{
			get { return _added; }
			set { _added = value; }
		}

		/// <summary>
		/// Total number of objects replaced in the cache (qAdded + qReplaced provides total number of objects cached since the process was launched)
		/// </summary>
		[JsonProperty("qreplaced")]
		public int replaced
		{
			get { return _replaced; }
			set { _replaced = value; }
		}

		/// <summary>
		/// Total number of bytes added to the cache since the process was launched.
		/// </summary>
		[JsonProperty("qbytes_added")]
		public int bytes_added
		{
			get { return _bytes_added; }
			set { _bytes_added = value; }
		}
	}
}
