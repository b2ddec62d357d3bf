/*
 * Has the same active and total integer shape as the session record, applied to users.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface  IUserUsage
	{
		[JsonProperty("qactive")]
		int active { get; set; }

		[JsonProperty("qtotal")]
		int total { get; set; }

	}
}
