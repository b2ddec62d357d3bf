using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Bookmark data.
	///</summary> 
	[ValueClass]
	public interface IGenericBookmarkEntry
	{
		///<summary>
		/// Property definition of the bookmark.
		///</summary> 
		[JsonProperty("qProperties")]
		GenericBookmarkProperties Properties { get; set; }
		///<summary>
		/// Bookmark.
		///</summary> 
		[JsonProperty("qBookmark")]
		NxBookmark Bookmark { get; set; }
		/// <summary>
		/// Bookmark and MetaData types are used as they stand; they map "qClassicBookmark" and
		/// "qClassicMetadata".
		/// </summary>
		[JsonProperty("qClassicBookmark")]
		Bookmark ClassicBookmark { get; set; }
		/// <summary>
		/// Sent beside the generic properties and bookmark in one entry.
		/// </summary>
		[JsonProperty("qClassicMetadata")]
		MetaData ClassicMetadata { get; set; }
	}
}
