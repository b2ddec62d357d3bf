/*
 * Creates a bookmark on the connection under the request's bookmark identifier as text, returning
 * a plain filter response instead of an applied, unapplied or missing one.
 */
namespace Garvovex.Printing.Sense.Filters
{
    using Garvovex.Printing.Sense.Core;

    internal class CreateBookmarkRequestResolver : FilterRequestResolver<CreateBookmarkRequest>
    {
        public CreateBookmarkRequestResolver(CreateBookmarkRequest request)
            : base(request)
        {
        }

        protected override FilterResponse Execute(OnlineContentNavigator contentNavigator)
        {
            contentNavigator.Connection.CreateBookmark(this.Request.BookmarkId.ToString());
            return new FilterResponse();
        }
    }
}
