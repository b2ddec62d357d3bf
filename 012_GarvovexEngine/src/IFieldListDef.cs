using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// The field list definition.
	///</summary> 
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.FieldList")]
	public interface IFieldListDef : IAbstractStructure
	{
		///<summary>
		/// True to show system fields (i.e created when an app is loaded, $Field, $Table, etc).
		///</summary> 
		[JsonProperty("qShowSystem")]
		bool ShowSystem { get; set; }
		///<summary>
		/// True to show hidden fields.
		///</summary> 
		[JsonProperty("qShowHidden")]
		bool ShowHidden { get; set; }
		///<summary>
		/// True to show semantic fields like "=", that contain sense relation information. These
		/// fields cannot contain any row data.
		///</summary> 
		[JsonProperty("qShowSemantic")]
		bool ShowSemantic { get; set; }
		///<summary>
		/// True to show source tables.
		///</summary> 
		[JsonProperty("qShowSrcTables")]
		bool ShowSrcTables { get; set; }
		///<summary>
		/// True to show fields committed only by a $(LOAD) or $(SELECT) statement.
		///</summary> 
		[JsonProperty("qShowDefinitionOnly")]
		bool ShowDefinitionOnly { get; set; }
		///<summary>
		/// True to show derived fields.
		///</summary> 
		[JsonProperty("qShowDerivedFields")]
		bool ShowDerivedFields { get; set; }
		///<summary>
		/// True to show implicit fields (I created when an app is loaded)
		///</summary> 
		[JsonProperty("qShowImplicit")]
		bool ShowImplicit { get; set; }
	}
}
