/*
 * Shared base that stores the bookmark id for the create, apply and delete requests.
 */
namespace Garvovex.Printing
{
    public abstract class BookmarkRequest : IFilterRequest
    {
        protected BookmarkRequest(string bookmarkId)
        {
            BookmarkId = bookmarkId;
        }

        public string BookmarkId { get; set; }
    }
}
