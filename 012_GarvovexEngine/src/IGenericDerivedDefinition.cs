namespace Garvovex.Engine
{
	/// <summary>
	/// The engine's GenericDerivedDefinition object.
	/// </summary>
	public interface IGenericDerivedDefinition : IQixClassBase
	{
	}
}
