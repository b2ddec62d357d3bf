using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the properties for a bookmark list.
	/// </summary>
	[PropertiesFor("SelneTro.Client.BookmarkListLayout")]
	public interface IBookmarkListProperties :
		IGenericObjectListProperties
	{

		/// <summary>
		/// The properties for the bookmark list.
		/// </summary>
		[JsonProperty("qBookmarkListDef")]
		BookmarkObjectViewListDef BookmarkListDef
		{
			// "qBookmarkListDef" is the definition from which the engine produces BookmarkList on
			// the layout.
			get;
			set;
		}
	}

}
