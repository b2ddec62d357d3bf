/*
 * Bookmark request built from an existing bookmark id for deletion.
 */
namespace Garvovex.Printing
{
    public class DeleteBookmarkRequest : BookmarkRequest
    {
        public DeleteBookmarkRequest(string bookmarkId) : base(bookmarkId) { }
    }
}
