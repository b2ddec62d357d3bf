namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxAttrDimInfo"/>.
	/// </summary>
	[ValueClass]
	public interface INxAttrDimInfo : IAbstractStructure
	{
	}
}
