/*
 * Describes a memory usage record holding three double amounts, each under a lowercase q-prefixed
 * JSON key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IMemoryUsage
	{
		[JsonProperty("qcomitted")]
		double comitted { get; set; }

		[JsonProperty("qallocated")]
		double allocated { get; set; }

		[JsonProperty("qfree")]
		double free { get; set; }
	}
}
