/*
 * Result pair of a string id and a boolean return flag.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IStoreTempSelectionStateResult
	{
		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qReturn")]
		bool Return { get; set; }
	}
}
