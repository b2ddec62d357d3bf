namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxAttrExprInfo : AbstractStructure, INxAttrExprInfo
	{
	}
}
