/*
 * Container entry that wraps one BookmarkObjectView under qData. The constructor stores a fresh
 * view there, so Data starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public class BookmarkObjectViewListContainer : NxContainerEntry, IBookmarkObjectViewListContainer
    {
        [JsonProperty("qData")]
        public BookmarkObjectView Data
        {
            get { return Get<BookmarkObjectView>("qData"); }
            set { Set("qData", value); }
        }

        public BookmarkObjectViewListContainer()
        {
            Set("qData", new BookmarkObjectView());
        }

    }
}
