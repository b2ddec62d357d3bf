namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	/// <summary>
	/// Memory figures from the health check, all in MB.
	/// </summary>
	[ValueClass]
	public class MemoryUsage : IMemoryUsage
	{
		/// <summary>
		/// The spelling "comitted" matches the JSON key "qcomitted", so renaming the key would stop
		/// the value binding.
		/// </summary>
		private double _comitted;
		private double _allocated;
		/// <summary>
		/// Committed much higher than allocated suggests memory has been paged to disk.
		/// </summary>
		private double _free;

		/// <summary>
		/// Total committed memory in MB. Memory guaranteed to be available for the process. It is typically memory currently used by the process, that is in RAM.
		/// </summary>
		[JsonProperty("qcomitted")]
		public double comitted
		{
			get { return _comitted; }
			set { _comitted = value; }
		}

		/// <summary>
		/// Total allocated memory in MB. Memory allocated for the process. The process may use more or less than this, where more means that the process will be compressed and/or paged to disk; while less is the typical state for processes that are idle.
		/// </summary>
		[JsonProperty("qallocated")]
		public double allocated
		{
			get { return _allocated; }
			set { _allocated = value; }
		}

		/// <summary>
		/// Instance memory currently unused in MB. When committed memory is much higher than allocated, it indicates that memory has been paged to disk.
		/// </summary>
		[JsonProperty("qfree")]
		public double free
		{
			get { return _free; }
			set { _free = value; }
		}
	}
}
