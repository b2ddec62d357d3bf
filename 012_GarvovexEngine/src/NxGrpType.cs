namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum NxGrpType
	{
		NX_GRP_HIERARCHY = 0,
	}
}
