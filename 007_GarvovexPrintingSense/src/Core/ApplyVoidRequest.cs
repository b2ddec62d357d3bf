/*
 * Filter request with no data; its type alone is the whole request.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class ApplyVoidRequest : IFilterRequest
    {
    }
}
