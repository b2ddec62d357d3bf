/*
 * Pairs a derived field with a boolean qReturn flag in one JSON result.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetDerivedFieldResult
	{
		[JsonProperty("qFields")]
		NxDerivedField Fields { get; set; }

		[JsonProperty("qReturn")]
		bool Return { get; set; }
	}
}
