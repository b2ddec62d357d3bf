/*
 * A content request that wraps a single content node request.
 */
namespace Garvovex.Printing.Sense.Core
{
    public interface IContentRequest
    {
        IContentNodeRequest ContentNodeRequest { get; }
    }
}
