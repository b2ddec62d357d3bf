namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum SearchGroupType
	{
	}
}
