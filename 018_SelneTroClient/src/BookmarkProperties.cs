/*
 * Typed properties for a single bookmark. They add a meta attributes definition and sheetId,
 * selectionFields and creationDate strings on top of GenericBookmarkProperties. Getters read only
 * this instance and never consult ExtendsId.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.BookmarkLayout")]
    public class BookmarkProperties : GenericBookmarkProperties, IBookmarkProperties
	{
		/// <summary>
		/// Holds the value for MetaDef
		/// </summary>
        [JsonProperty("qMetaDef")]
        public MetaAttributesDef MetaDef
        {
            get { return Get<MetaAttributesDef>("qMetaDef"); }
            set { Set("qMetaDef", value); }
        }

		/// <summary>
		/// Holds the value for SheetId
		/// </summary>
        [JsonProperty("sheetId")]
        public string SheetId
        {
            get { return Get<string>("sheetId"); }
            set { Set("sheetId", value); }
        }

		/// <summary>
		/// Holds the value for SelectionFields
		/// </summary>
        [JsonProperty("selectionFields")]
        public string SelectionFields
        {
            get { return Get<string>("selectionFields"); }
            set { Set("selectionFields", value); }
        }

		/// <summary>
		/// Holds the value for CreationDate
		/// </summary>
        [JsonProperty("creationDate")]
        public string CreationDate
        {
            get { return Get<string>("creationDate"); }
            set { Set("creationDate", value); }
        }

		public BookmarkProperties()
		{
            Set("qMetaDef", new MetaAttributesDef());
            // These defaults are the same slash-path strings that BookmarkObjectViewDef uses, so a
            // new instance holds "/sheetId" as its sheetId until another value is set.
            Set("sheetId", @"/sheetId");
            Set("selectionFields", @"/selectionFields");
            Set("creationDate", @"/creationDate");		}
    }
}
