/*
 * Two string lists, key field names and table names, serialized under qKeyFields and qTables.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISourceKeyRecord
	{
		[JsonProperty("qKeyFields")]
		IEnumerable<string> KeyFields { get; set; }

		[JsonProperty("qTables")]
		IEnumerable<string> Tables { get; set; }
	}
}
