using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxPatches"/>.
	/// </summary>
	[ValueClass]
	public class NxPatches : INxPatches
	{
		[JsonProperty("qInfo")]
		public NxInfo Info { get; set; }

		[JsonProperty("qPatches")]
		public IEnumerable<NxPatch> Patches { get; set; }

		[JsonProperty("qChildren")]
		public IEnumerable<NxPatches> Children { get; set; }
	}
}
