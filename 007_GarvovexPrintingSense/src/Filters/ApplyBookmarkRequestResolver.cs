/*
 * Applies a bookmark by passing the request's bookmark identifier, as text, to the navigator's
 * connection, then reports the filter as applied.
 */
namespace Garvovex.Printing.Sense.Filters
{
    using Garvovex.Printing.Sense.Core;

    internal class ApplyBookmarkRequestResolver : FilterRequestResolver<ApplyBookmarkRequest>
    {
        public ApplyBookmarkRequestResolver(ApplyBookmarkRequest request)
            : base(request)
        {
        }

        protected override FilterResponse Execute(OnlineContentNavigator contentNavigator)
        {
            contentNavigator.Connection.ApplyBookmark(this.Request.BookmarkId.ToString());
            return new AppliedFilterResponse();
        }
    }
}
