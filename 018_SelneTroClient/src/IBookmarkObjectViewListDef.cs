using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// This is the layout half of the pair with IBookmarkObjectViewListDef, linked by the type name
	/// string.
	/// </summary>
	[LayoutFor("SelneTro.Client.BookmarkObjectViewListDef")]
	public interface IBookmarkObjectViewList :
		Garvovex.Engine.IBookmarkList,
		IAbstractStructure
	{

		/// <summary>
		/// Gets a set of bookmarks
		/// </summary>
		[JsonProperty("qItems")]
		IEnumerable<BookmarkObjectViewListContainer> Items { get; set; }
	}

	/// <summary>
	/// Each item wraps a BookmarkObjectView in "qData", beside the INxContainerEntry members.
	/// </summary>
	public interface IBookmarkObjectViewListContainer :
		INxContainerEntry,
		IAbstractStructure
	{

		[JsonProperty("qData")]
		BookmarkObjectView Data { get; set; }
	}

	/// <summary>
	/// "qData" here is a template definition, and "qType" selects which object type the list
	/// collects.
	/// </summary>
	[PropertiesFor("SelneTro.Client.BookmarkObjectViewList")]
	public interface IBookmarkObjectViewListDef :
		IBookmarkListDef,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the bookmark's data
		/// </summary>
		[JsonProperty("qData")]
		BookmarkObjectViewDef Data { get; set; }

		/// <summary>
		/// Gets or sets the bookmark list's type
		/// </summary>
		[JsonProperty("qType")]
		string Type { get; set; }
	}

}
