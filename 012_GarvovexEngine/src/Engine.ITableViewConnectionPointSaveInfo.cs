/*
 * Saved connection point: a position and field names, like a broom point but without a table name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableViewConnectionPointSaveInfo
	{
		[JsonProperty("qPos")]
		Point Pos { get; set; }

		[JsonProperty("qFields")]
		IEnumerable<string> Fields { get; set; }
	}
}
