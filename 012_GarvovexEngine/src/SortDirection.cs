namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum SortDirection
	{
		None = 0,
		Ascending = 1,
	}
}
