/*
 * Typed layout for a bookmark list object that exposes the bookmark view list held under the
 * "qBookmarkList" key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.BookmarkListProperties")]
    public class BookmarkListLayout : GenericObjectListLayout, IBookmarkListLayout
    {
        [JsonProperty("qBookmarkList")]
        public BookmarkObjectViewList BookmarkList
        {
            get { return Get<BookmarkObjectViewList>("qBookmarkList"); }
            set { Set("qBookmarkList", value); }
        }

        public BookmarkListLayout()
        {
            // A new layout already holds an empty list object.
            Set("qBookmarkList", new BookmarkObjectViewList());
        }
    }
}
