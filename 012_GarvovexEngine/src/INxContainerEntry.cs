namespace Garvovex.Engine
{
	/// <summary>
	/// An entry of a container object.
	/// </summary>
	public interface INxContainerEntry : IAbstractStructure
	{
	}
}
