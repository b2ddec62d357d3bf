/*
 * Filter request that carries one filter object to apply.
 */
namespace Garvovex.Printing
{
    public class ApplyFilterRequest : IFilterRequest
    {
        public Filters.Filter Filter { get; set; }
    }
}
