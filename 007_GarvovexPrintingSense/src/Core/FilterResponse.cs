/*
 * Base filter response whose only data is ExecutionTime.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class FilterResponse : IFilterResponse
    {
        public int ExecutionTime { get; set; }
    }
}
