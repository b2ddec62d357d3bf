using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxPatch"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class NxPatch : AbstractStructure, INxPatch
	{
		/// <summary>
		/// Op, Path and Value are stored under separate keys and are not checked against each other
		/// here.
		/// </summary>
		[JsonProperty("qOp")]
		public NxPatchOperationType Op { get { return Get<NxPatchOperationType>("qOp"); } set { Set<NxPatchOperationType>("qOp", value); } }

		[JsonProperty("qPath")]
		public string Path { get { return Get<string>("qPath"); } set { Set<string>("qPath", value); } }

		/// <summary>
		/// Value is always carried as a string, whatever the type of the member Path names.
		/// </summary>
		[JsonProperty("qValue")]
		public string Value { get { return Get<string>("qValue"); } set { Set<string>("qValue", value); } }
	}
}
