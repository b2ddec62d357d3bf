using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Asks for the list of the app's library dimensions, with the data of each that qData names by paths.
	/// </summary>
	[JsonObject]
	[ValueClass, PropertiesFor("Garvovex.Engine.DimensionList")]
	public class DimensionListDef : AbstractStructure, IDimensionListDef
	{
		[JsonProperty("qType")]
		public string Type { get => Get<string>("qType"); set => Set("qType", value); }

		[JsonProperty("qData")]
		public JsonObject Data { get => Get<JsonObject>("qData"); set => Set("qData", value); }
	}
}
