namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	/// <summary>
	/// Session counts from the health check.
	/// </summary>
	[ValueClass]
	public class SessionUsage : ISessionUsage
	{
		private int _active;
		/// <summary>
		/// Total includes timed-out sessions, so it is never expected to be below active.
		/// </summary>
		private int _total;

		/// <summary>
		/// Number of active sessions for the instance
		/// </summary>
		[JsonProperty("qactive")]
		public int active
		{
			get { return _active; }
			set { _active = value; }
		}

		/// <summary>
		/// Total number of active and timed out sessions for the the instance
		/// </summary>
		[JsonProperty("qtotal")]
		public int total
		{
			get { return _total; }
			set { _total = value; }
		}
	}
}
