/*
 * Paging request for search groups of one type, given as a group type, start offset and count.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchGroupOptions
	{
		[JsonProperty("qGroupType")]
		SearchGroupType GroupType { get; set; }

		[JsonProperty("qOffset")]
		int Offset { get; set; }

		[JsonProperty("qCount")]
		int Count { get; set; }
	}
}
