/*
 * Page request for value search results, matching ISearchPage's offset, count and field match cap
 * without its group options.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchValuePage
	{
		[JsonProperty("qOffset")]
		int Offset { get; set; }

		[JsonProperty("qCount")]
		int Count { get; set; }

		[JsonProperty("qMaxNbrFieldMatches")]
		int MaxNbrFieldMatches { get; set; }
	}
}
