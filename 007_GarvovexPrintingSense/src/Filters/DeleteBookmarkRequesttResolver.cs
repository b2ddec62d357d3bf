/*
 * Deletes, through the navigator's connection, the bookmark whose identifier the request carries,
 * converted to text, then reports the filter as applied.
 */
namespace Garvovex.Printing.Sense.Filters
{
    using Garvovex.Printing.Sense.Core;

    internal class DeleteBookmarkRequesttResolver : FilterRequestResolver<DeleteBookmarkRequest>
    {
        public DeleteBookmarkRequesttResolver(DeleteBookmarkRequest request)
            : base(request)
        {
        }

        protected override FilterResponse Execute(OnlineContentNavigator contentNavigator)
        {
            contentNavigator.Connection.DeleteBookmark(this.Request.BookmarkId.ToString());
            return new AppliedFilterResponse();
        }
    }
}
