namespace Garvovex.Engine
{
	/// <summary>
	/// Reply of CreateChild with the child as a plain GenericObject.
	/// </summary>
	[ValueClass]
	public class CreateChildResult : CreateChildResult<GenericObject>
	{
	}
}
