namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxAttrDimDef"/>.
	/// </summary>
	[ValueClass]
	public interface INxAttrDimDef : IAbstractStructure
	{
	}
}
