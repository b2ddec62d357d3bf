/*
 * Paging request for group items of one type: which item type, a start offset and how many to
 * return.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchGroupItemOptions
	{
		[JsonProperty("qGroupItemType")]
		SearchGroupItemType GroupItemType { get; set; }

		[JsonProperty("qOffset")]
		int Offset { get; set; }

		[JsonProperty("qCount")]
		int Count { get; set; }
	}
}
