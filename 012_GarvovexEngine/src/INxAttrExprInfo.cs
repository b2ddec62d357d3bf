namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxAttrExprInfo"/>.
	/// </summary>
	[ValueClass]
	public interface INxAttrExprInfo : IAbstractStructure
	{
	}
}
