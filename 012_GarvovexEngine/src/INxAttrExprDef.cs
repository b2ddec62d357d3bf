namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxAttrExprDef"/>.
	/// </summary>
	[ValueClass]
	public interface INxAttrExprDef : IAbstractStructure
	{
	}
}
