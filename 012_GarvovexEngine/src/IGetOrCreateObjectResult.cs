/*
 * Returns a generic object together with the boolean qNewObject flag.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetOrCreateObjectResult
	{
		[JsonProperty("qNewObject")]
		bool NewObject { get; set; }

		[JsonProperty("qReturn")]
		GenericObject Return { get; set; }
	}
}
