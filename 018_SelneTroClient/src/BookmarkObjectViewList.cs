/*
 * Bookmark list layout whose qItems entry is typed as a sequence of
 * BookmarkObjectViewListContainer entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.BookmarkObjectViewListDef")]
    public class BookmarkObjectViewList : Garvovex.Engine.BookmarkList, IBookmarkObjectViewList
    {
        [JsonProperty("qItems")]
        public IEnumerable<BookmarkObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<BookmarkObjectViewListContainer>>("qItems"); }
            set { Set("qItems", value); }
        }

        /// <summary>
        /// Starts qItems as an empty sequence, so Items on a new instance enumerates zero entries
        /// instead of needing a null check.
        /// </summary>
        public BookmarkObjectViewList()
        {
            Set("qItems", Enumerable.Empty<BookmarkObjectViewListContainer>());
        }
                
    }
}
