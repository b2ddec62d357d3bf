using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a bookmark (extension of NxBookmarkdef)
	/// </summary>
	[LayoutFor("SelneTro.Client.BookmarkObjectViewDef")]
	public interface IBookmarkObjectView :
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
		/// Gets the bookmark's sheet id
		/// </summary>
		[JsonProperty("sheetId")]
		string SheetId { get; set; }

		/// <summary>
		/// Gets the selection fields of the bookmark
		/// </summary>
		[JsonProperty("selectionFields")]
		string SelectionFields { get; set; }

		/// <summary>
		/// Gets the bookmark's creation date
		/// </summary>
		[JsonProperty("creationDate")]
		string CreationDate { get; set; }
	}

}
