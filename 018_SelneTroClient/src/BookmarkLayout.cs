/*
 * Bookmark layout that adds sheetId, selectionFields, creationDate and qMeta entries on top of
 * GenericBookmarkLayout. Each property reads and writes through the inherited keyed Get and Set,
 * using the same key as its JSON name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.BookmarkProperties")]
    public class BookmarkLayout : GenericBookmarkLayout, IBookmarkLayout
    {
        [JsonProperty("sheetId")]
        public string SheetId
        {
            get { return Get<string>("sheetId"); }
            set { Set("sheetId", value); }
        }

        [JsonProperty("selectionFields")]
        public string SelectionFields
        {
            get { return Get<string>("selectionFields"); }
            set { Set("selectionFields", value); }
        }

        [JsonProperty("creationDate")]
        public string CreationDate
        {
            get { return Get<string>("creationDate"); }
            set { Set("creationDate", value); }
        }

        [JsonProperty("qMeta")]
        public virtual MetaAttributes Meta
        {
            get { return Get<MetaAttributes>("qMeta"); }
            set { Set("qMeta", value); }
        }

        /// <summary>
        /// Puts a new MetaAttributes in qMeta, so Meta on a freshly built layout returns that
        /// object.
        /// </summary>
        public BookmarkLayout()
        {
            Set("qMeta", new MetaAttributes());
        }

    }
}
