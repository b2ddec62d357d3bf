/*
 * Result of a filter call; it exposes only an execution time.
 */
namespace Garvovex.Printing
{
	public interface IFilterResponse
	{
		int ExecutionTime { get; }
	}
}
