/*
 * Defines an app object list by its qType and qData, both kept in AbstractStructure's keyed store
 * through Get and Set under their JSON names.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.AppObjectList")]
	public class AppObjectListDef : AbstractStructure, IAppObjectListDef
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
	}
}
