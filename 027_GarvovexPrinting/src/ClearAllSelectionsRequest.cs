/*
 * Filter request that carries no data; its type alone identifies the action.
 */
namespace Garvovex.Printing
{
    public class ClearAllSelectionsRequest : IFilterRequest
    {
    }
}
