namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	/// <summary>
	/// CPU load from the health check, as a percentage.
	/// </summary>
	[ValueClass]
	public class CPUUsage : ICPUUsage
	{
		/// <summary>
		/// Measured over the interval since the previous health check, not since launch.
		/// </summary>
		private double _total;

		/// <summary>
		/// Time in percent spent in non-idle processes on all CPUs, including application and other processes, since the last health check was performed
		/// </summary>
		[JsonProperty("qtotal")]
		public double total
		{
			get { return _total; }
			set { _total = value; }
		}
	}
}
