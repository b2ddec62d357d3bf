namespace Garvovex.Printing
{
	/// <summary>
	/// Marks a request that changes the selection state before content is fetched; the runtime
	/// type tells the navigator what to apply.
	/// </summary>
	public interface IFilterRequest
	{
	}
}
