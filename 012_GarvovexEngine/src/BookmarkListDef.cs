/*
 * Defines a bookmark list by type, free-form data and an IncludePatches flag, all held in
 * AbstractStructure's keyed store and tagged through PropertiesFor with the name
 * Garvovex.Engine.BookmarkList.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.BookmarkList")]
	public class BookmarkListDef : AbstractStructure, IBookmarkListDef
	{
		[JsonProperty("qType")] 
		public string Type
		{
			get { return Get<string>("qType"); }
			set { Set("qType", value); }
		}
		[JsonProperty("qData")] 
		public JsonObject Data
		{
			get { return Get<JsonObject>("qData"); }
			set { Set("qData", value); }
		}
		[JsonProperty("qIncludePatches")] 
		public bool IncludePatches
		{
			get { return Get<bool>("qIncludePatches"); }
			set { Set("qIncludePatches", value); }
		}
	}
}
