/*
 * Integer active and total session counts, serialized as qactive and qtotal.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface  ISessionUsage
	{
		[JsonProperty("qactive")]
		int active { get; set; }

		[JsonProperty("qtotal")]
		int total { get; set; }

	}
}
