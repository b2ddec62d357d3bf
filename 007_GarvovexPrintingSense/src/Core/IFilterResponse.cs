/*
 * The result of a filter request, reporting its execution time.
 */
namespace Garvovex.Printing.Sense.Core
{
    public interface IFilterResponse
    {
        int ExecutionTime { get; }
    }
}
