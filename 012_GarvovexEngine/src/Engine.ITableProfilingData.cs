/*
 * Profiling summary for a table: a long row count and per-field profiling entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableProfilingData
	{ 
		[JsonProperty("qNoOfRows")]
		long NoOfRows { get; set; }

		[JsonProperty("qFieldProfiling")]		
		IEnumerable<FieldInTableProfilingData> FieldProfiling { get; set; }
	}


}
