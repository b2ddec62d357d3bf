namespace Garvovex.Engine
{
	/// <summary>
	/// Engine enumeration; holds the members this code names.
	/// </summary>
	public enum BulkOpTarget
	{
		NX_TARGET_OBJ_ID = 0,
	}
}
