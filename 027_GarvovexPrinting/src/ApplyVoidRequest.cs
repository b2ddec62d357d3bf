/*
 * Filter request that carries no data of its own.
 */
namespace Garvovex.Printing
{
    public class ApplyVoidRequest : IFilterRequest
    {
    }
}
