using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// The generic bookmark object definition.
	///</summary> 
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.GenericBookmarkLayout")]
	public interface IGenericBookmarkProperties : IAbstractStructure
	{
		///<summary>
		/// Generic object information.
		///</summary> 
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
		///<summary>
		/// Meta definitions for the generic variable.
		///</summary> 
		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }
		///<summary>
		/// True to include variables in the bookmark.
		///</summary> 
		[JsonProperty("qIncludeVariables")]
		bool IncludeVariables { get; set; }
		///<summary>
		/// True to include distinct field values in the bookmark.
		///</summary> 
		[JsonProperty("qDistinctValues")]
		bool DistinctValues { get; set; }
	}
}
