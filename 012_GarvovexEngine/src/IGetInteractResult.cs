/*
 * Pairs an interaction definition with a boolean qReturn flag.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetInteractResult
	{
		[JsonProperty("qDef")]
		InteractDef Def { get; set; }

		[JsonProperty("qReturn")]
		bool Return { get; set; }
	}
}
