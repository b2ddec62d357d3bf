/*
 * Saved placement of one broom point: its position, a table name and a list of field names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableViewBroomPointSaveInfo
	{
		[JsonProperty("qPos")]
		Point Pos { get; set; }

		[JsonProperty("qTable")]
		string Table { get; set; }

		[JsonProperty("qFields")]
		IEnumerable<string> Fields { get; set; }
	}
}
