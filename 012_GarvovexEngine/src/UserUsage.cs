namespace Garvovex.Engine
{
	using Newtonsoft.Json;

	/// <summary>
	/// User counts from the health check.
	/// </summary>
	[ValueClass]
	public class UserUsage : IUserUsage
	{
		private int _active;
		/// <summary>
		/// Total includes timed-out users, so it should be at least active.
		/// </summary>
		private int _total;

		/// <summary>
		/// Number of active users on the instance
		/// </summary>
		[JsonProperty("qactive")]
		public int active
		{
			get { return _active; }
			set { _active = value; }
		}

		/// <summary>
		/// Total number of active and timed out users on the the instance
		/// </summary>
		[JsonProperty("qtotal")]
		public int total
		{
			get { return _total; }
			set { _total = value; }
		}
	}
}
