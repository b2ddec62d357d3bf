/*
 * Filter request that applies the bookmark identified by its id.
 */
namespace Garvovex.Printing
{
    public class ApplyBookmarkRequest : BookmarkRequest
    {
        public ApplyBookmarkRequest(string bookmarkId) : base(bookmarkId) { }

    }
}
