using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a bookmark (extension of NxBookmarkdef)
	/// </summary>
	[PropertiesFor("SelneTro.Client.BookmarkObjectView")]
	public interface IBookmarkObjectViewDef :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the bookmark's description
		/// </summary>
		[JsonProperty("description")]
		string Description { get; set; }

		/// <summary>
		/// Gets the bookmark's title
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// Gets the bookmark's sheet Id
		/// </summary>
		[JsonProperty("sheetId")]
		string SheetId { get; set; }

		/// <summary>
		/// Gets the bookmark's selection fields
		/// </summary>
		[JsonProperty("selectionFields")]
		string SelectionFields { get; set; }

		/// <summary>
		/// Gets the bookmark's selection creation date
		/// </summary>
		[JsonProperty("creationDate")]
		string CreationDate { get; set; }
	}

}
