/*
 * JSON view of one bookmark entry that holds description, title, sheetId, selectionFields and
 * creationDate as strings. It derives straight from JsonObject, and each property maps to the key
 * of the same name through Get and Set. No constructor sets defaults here, unlike the container
 * that wraps this view.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.BookmarkObjectViewDef")]
    public class BookmarkObjectView : JsonObject, IBookmarkObjectView
    {
        [JsonProperty("description")]
        public string Description
        {
            get { return Get<string>("description"); }
            set { Set("description", value); }
        }

        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value); }
        }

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

        /// <summary>
        /// creationDate is kept as a plain string, and no date parsing happens in this class.
        /// </summary>
        [JsonProperty("creationDate")]
        public string CreationDate
        {
            get { return Get<string>("creationDate"); }
            set { Set("creationDate", value); }
        }

    }
}
