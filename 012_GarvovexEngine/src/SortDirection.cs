namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum SortDirection
	{
		Ascending = 0,
	}
}
