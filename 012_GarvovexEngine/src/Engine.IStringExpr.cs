/*
 * Holds one string property, serialized under the JSON key qv.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IStringExpr
	{
		[JsonProperty("qv")]
		string v { get; set; }
	}
}
