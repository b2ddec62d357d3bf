using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents a bookmark in the SelneTro app.
	/// </summary>
	[LayoutFor("SelneTro.Client.BookmarkProperties")]
	public interface IBookmarkLayout :
		IGenericBookmarkLayout,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the associated sheet Id for the bookmark.
		/// </summary>
		[JsonProperty("sheetId")]
		string SheetId
		{
			// SheetId, SelectionFields and CreationDate are plain strings here and in
			// IBookmarkProperties, so the date is not parsed.
			get;
			set;
		}

		/// <summary>
		/// Gets the selection fields in the bookmark.
		/// </summary>
		[JsonProperty("selectionFields")]
		string SelectionFields
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the creation date of the bookmark.
		/// </summary>
		[JsonProperty("creationDate")]
		string CreationDate
		{
			get;
			set;
		}

		/// <summary>
		/// Meta object with at least information about the owners (users).
		/// </summary>
		[JsonProperty("qMeta")]
		MetaAttributes Meta
		{
			// The layout carries "qMeta", while IBookmarkProperties carries "qMetaDef". Keep the
			// two names distinct.
			get;
			set;
		}
	}

}
