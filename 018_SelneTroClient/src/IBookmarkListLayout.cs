using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the resulting information for a bookmark list.
	/// </summary>
	[LayoutFor("SelneTro.Client.BookmarkListProperties")]
	public interface IBookmarkListLayout :
		IGenericObjectListLayout
	{

		/// <summary>
		/// The layout of the bookmark list.
		/// </summary>
		[JsonProperty("qBookmarkList")]
		BookmarkObjectViewList BookmarkList
		{
			// "qBookmarkList" is the evaluated result of BookmarkListDef on
			// IBookmarkListProperties.
			get;
			set;
		}
	}

}
