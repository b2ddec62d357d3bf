/*
 * Pairs a media list with a boolean qReturn flag.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetMediaListResult
	{
		[JsonProperty("qList")]
		MediaList List { get; set; }

		[JsonProperty("qReturn")]
		bool Return { get; set; }
	}
}
