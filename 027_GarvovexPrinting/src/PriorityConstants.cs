namespace Garvovex.Printing
{
	/// <summary>
	/// Priority levels for requests.
	/// </summary>
	public static class PriorityConstants
	{
		/// <summary>
		/// Highest priority, same as 'Interactive'
		/// </summary>
		public const int Max = 10;

		/// <summary>
		/// Lowest priority
		/// </summary>
		public const int Min = 0;

		/// <summary>
		/// Default priority
		/// </summary>
		public const int Default = 5;
	}
}
