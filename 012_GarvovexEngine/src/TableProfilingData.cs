using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ITableProfilingData"/>.
	/// </summary>
	[ValueClass]
	public class TableProfilingData : ITableProfilingData
	{
		[JsonProperty("qNoOfRows")]
		public long NoOfRows { get; set; }

		[JsonProperty("qFieldProfiling")]
		public IEnumerable<FieldInTableProfilingData> FieldProfiling { get; set; }
	}
}
