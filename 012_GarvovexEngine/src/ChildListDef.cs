using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Asks for the list of an object's children, with the data of each child that qData names by paths.
	/// </summary>
	[JsonObject]
	[ValueClass, PropertiesFor("Garvovex.Engine.ChildList")]
	public class ChildListDef : AbstractStructure, IChildListDef
	{
		[JsonProperty("qData")]
		public JsonObject Data { get => Get<JsonObject>("qData"); set => Set("qData", value); }
	}
}
