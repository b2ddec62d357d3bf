namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	/// <summary>
	/// Top-level health-check response; each nested section maps to one JSON object.
	/// </summary>
	[ValueClass]
	public class HealthcheckStatus : IHealthcheckStatus
	{
		/// <summary>
		/// Version and start time stay null when the engine omits them, which can happen under
		/// heavy load, so callers must not assume they are set.
		/// </summary>
		private string _version;
		/// <summary>
		/// Kept as the raw string from the engine; no date parsing is done here.
		/// </summary>
		private string _started;
		/// <summary>
		/// Any nested section left out of the JSON stays null rather than being created empty.
		/// </summary>
		private MemoryUsage _mem;
		private CPUUsage _cpu;
		private SessionUsage _session;
		private AppUsage _apps;
		private UserUsage _users;
		private CacheUsage _cache;

		/// <summary>
		/// Qix version of the engine, if this field is missing, the engine might be under extreme load
		/// </summary>
		[JsonProperty("qversion")]
		public string version
		{
			get { return _version; }
			set { _version = value; }
		}

		/// <summary>
		/// Qix timestamp from the time the engine was launched, if this field is missing, the engine might be under extreme load
		/// </summary>
		[JsonProperty("qstarted")]
		public string started
		{
			get { return _started; }
			set { _started = value; }
		}

		/// <summary>
		/// Data related to memory usage
		/// </summary>
		[JsonProperty("qmem")]
		public MemoryUsage mem
		{
			get { return _mem; }
			set { _mem = value; }
		}

		/// <summary>
		/// Data related to CPU usage
		/// </summary>
		[JsonProperty("qcpu")]
		public CPUUsage cpu
		{
			get { return _cpu; }
			set { _cpu = value; }
		}

		/// <summary>
		/// Data related to session usage
		/// </summary>
		[JsonProperty("qsession")]
		public SessionUsage session
		{
			get { return _session; }
			set { _session = value; }
		}

		/// <summary>
		/// Data related to app usage
		/// </summary>
		[JsonProperty("qapps")]
		public AppUsage apps
		{
			get { return _apps; }
			set { _apps = value; }
		}

		/// <summary>
		/// Data related to user usage
		/// </summary>
		[JsonProperty("qusers")]
		public UserUsage users
		{
			get { return _users; }
			set { _users = value; }
		}

		/// <summary>
		/// Data related to cache usage
		/// </summary>
		[JsonProperty("qcache")]
		public CacheUsage cache
		{
			get { return _cache; }
			set { _cache = value; }
		}
	}
}
