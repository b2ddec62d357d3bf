/*
 * Filter request with no members; the type itself is the whole message.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class ClearAllSelectionsRequest : IFilterRequest
    {
    }

}
