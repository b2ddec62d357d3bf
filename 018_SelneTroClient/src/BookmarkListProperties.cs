/*
 * Defines what a bookmark list object requests, in three nested layers. BookmarkListProperties
 * holds a BookmarkObjectViewListDef, which fixes the list type to "bookmark" and carries a
 * BookmarkObjectViewDef. That view def pairs each output name with a slash path such as
 * "/qMetaDef/title". Only the outermost getter follows ExtendsId to an extended object; the two
 * nested types always read their own stored values.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.BookmarkListLayout")]
    public class BookmarkListProperties : GenericObjectListProperties, IBookmarkListProperties
	{
		/// <summary>
		/// Holds the value for BookmarkListDef
		/// </summary>
        [JsonProperty("qBookmarkListDef")]
        public BookmarkObjectViewListDef BookmarkListDef
        {
            // A non-blank ExtendsId sends reads to the extended object's BookmarkListDef, while
            // Set still writes locally.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<BookmarkObjectViewListDef>("qBookmarkListDef") : ExtendsObject.Properties.As<BookmarkListProperties>().BookmarkListDef; }
            set { Set("qBookmarkListDef", value); }
        }

		public BookmarkListProperties()
		{
            // Each instance gets its own nested definition, so editing one list's paths leaves
            // other lists unchanged.
            Set("qBookmarkListDef", new BookmarkObjectViewListDef());		}
    }

	[PropertiesFor("SelneTro.Client.BookmarkObjectViewList")]
    public class BookmarkObjectViewListDef : BookmarkListDef, IBookmarkObjectViewListDef
	{
		/// <summary>
		/// Holds the value for Data
		/// </summary>
        [JsonProperty("qData")]
        public BookmarkObjectViewDef Data
        {
            // Plain Get and Set with no ExtendsId fallback, unlike BookmarkListProperties.
            get { return Get<BookmarkObjectViewDef>("qData"); }
            set { Set("qData", value); }
        }

		/// <summary>
		/// Holds the value for Type
		/// </summary>
        [JsonProperty("qType")]
        public string Type
        {
            get { return Get<string>("qType"); }
            set { Set("qType", value); }
        }

		public BookmarkObjectViewListDef()
		{
            Set("qData", new BookmarkObjectViewDef());
            // The list type is the literal "bookmark". The dimension and variable list defs have
            // the same shape with "dimension" and "variable".
            Set("qType", @"bookmark");		}
    }

	[PropertiesFor("SelneTro.Client.BookmarkObjectView")]
    public class BookmarkObjectViewDef : JsonObject, IBookmarkObjectViewDef
	{
		/// <summary>
		/// Holds the value for Description
		/// </summary>
        [JsonProperty("description")]
        public string Description
        {
            get { return Get<string>("description"); }
            set { Set("description", value); }
        }

		/// <summary>
		/// Holds the value for Title
		/// </summary>
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value); }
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

		public BookmarkObjectViewDef()
		{
            // Each default is a path, not a display value. "/qMetaDef/title" names title under
            // qMetaDef, while "/sheetId", "/selectionFields" and "/creationDate" match top-level
            // keys that BookmarkProperties defines.
            Set("description", @"/qMetaDef/description");
            Set("title", @"/qMetaDef/title");
            Set("sheetId", @"/sheetId");
            Set("selectionFields", @"/selectionFields");
            Set("creationDate", @"/creationDate");		}
    }
}
