/*
 * Base response carrying an execution time, which the applied, missing and unapplied responses
 * inherit.
 */
namespace Garvovex.Printing
{
    public class FilterResponse : IFilterResponse
    {
        public int ExecutionTime { get; set; }
    }
}
