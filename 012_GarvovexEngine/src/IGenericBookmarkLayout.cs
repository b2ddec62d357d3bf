using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	///<summary>
	/// Layout of the generic bookmark object.
	///</summary> 
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.GenericBookmarkProperties")]
	public interface IGenericBookmarkLayout : IAbstractStructure
	{
		///<summary>
		/// Generic object information.
		///</summary> 
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
		///<summary>
		/// Meta data that can be set freely as a string.
		///</summary> 
		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }
		///<summary>
		/// Bookmark.
		///</summary> 
		[JsonProperty("qBookmark")]
		NxBookmark Bookmark { get; set; }
		///<summary>
		/// Description of the information for fields in the Layout Bookmark.
		///</summary> 
		[JsonProperty("qFieldInfos")]
		IEnumerable<LayoutFieldInfo> FieldInfos { get; set; }
	}
}
