using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxVariableListItem"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class NxVariableListItem : AbstractStructure, INxVariableListItem
	{
		/// <summary>
		/// Each property reads and writes the AbstractStructure entry named by its key. A typo in
		/// one key breaks only that property, with no compile error.
		/// </summary>
		[JsonProperty("qName")]
		public string Name { get { return Get<string>("qName"); } set { Set<string>("qName", value); } }

		[JsonProperty("qDescription")]
		public string Description { get { return Get<string>("qDescription"); } set { Set<string>("qDescription", value); } }

		[JsonProperty("qDefinition")]
		public string Definition { get { return Get<string>("qDefinition"); } set { Set<string>("qDefinition", value); } }

		[JsonProperty("qIsConfig")]
		public bool IsConfig { get { return Get<bool>("qIsConfig"); } set { Set<bool>("qIsConfig", value); } }

		[JsonProperty("qIsReserved")]
		public bool IsReserved { get { return Get<bool>("qIsReserved"); } set { Set<bool>("qIsReserved", value); } }

		[JsonProperty("qMeta")]
		public NxMeta Meta { get { return Get<NxMeta>("qMeta"); } set { Set<NxMeta>("qMeta", value); } }

		[JsonProperty("qInfo")]
		public NxInfo Info { get { return Get<NxInfo>("qInfo"); } set { Set<NxInfo>("qInfo", value); } }

		/// <summary>
		/// Data is typed as JsonObject, not as a structure with named members.
		/// </summary>
		[JsonProperty("qData")]
		public JsonObject Data { get { return Get<JsonObject>("qData"); } set { Set<JsonObject>("qData", value); } }

		[JsonProperty("qIsScriptCreated")]
		public bool IsScriptCreated { get { return Get<bool>("qIsScriptCreated"); } set { Set<bool>("qIsScriptCreated", value); } }
	}
}
