using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Asks for the list of the app's fields; the flags choose which kinds are listed.
	/// </summary>
	[JsonObject]
	[ValueClass, PropertiesFor("Garvovex.Engine.FieldList")]
	public class FieldListDef : AbstractStructure, IFieldListDef
	{
		/// <summary>
		/// Every flag here is kept in the store under the same engine name as its JSON property;
		/// renaming one without the other sends one key and stores another.
		/// </summary>
		[JsonProperty("qShowSystem")]
		public bool ShowSystem { get => Get<bool>("qShowSystem"); set => Set("qShowSystem", value); }

		[JsonProperty("qShowHidden")]
		public bool ShowHidden { get => Get<bool>("qShowHidden"); set => Set("qShowHidden", value); }

		[JsonProperty("qShowSemantic")]
		public bool ShowSemantic { get => Get<bool>("qShowSemantic"); set => Set("qShowSemantic", value); }

		[JsonProperty("qShowSrcTables")]
		public bool ShowSrcTables { get => Get<bool>("qShowSrcTables"); set => Set("qShowSrcTables", value); }

		[JsonProperty("qShowDefinitionOnly")]
		public bool ShowDefinitionOnly { get => Get<bool>("qShowDefinitionOnly"); set => Set("qShowDefinitionOnly", value); }

		[JsonProperty("qShowDerivedFields")]
		public bool ShowDerivedFields { get => Get<bool>("qShowDerivedFields"); set => Set("qShowDerivedFields", value); }

		[JsonProperty("qShowImplicit")]
		public bool ShowImplicit { get => Get<bool>("qShowImplicit"); set => Set("qShowImplicit", value); }
	}
}
