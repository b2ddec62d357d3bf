/*
 * A single row held as a list of FieldValue entries under qValue.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableRow
	{
		[JsonProperty("qValue")]
		IEnumerable<FieldValue> Value { get; set; }
	}
}
