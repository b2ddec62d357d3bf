/*
 * Page request for search results: offset and count, a field match cap, and group and group-item
 * paging options.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchPage
	{
		[JsonProperty("qOffset")]
		int Offset { get; set; }

		[JsonProperty("qCount")]
		int Count { get; set; }

		/// <summary>
		/// Applies alongside Offset and Count; the nested options lists carry their own offsets and
		/// counts.
		/// </summary>
		[JsonProperty("qMaxNbrFieldMatches")]
		int MaxNbrFieldMatches { get; set; }

		[JsonProperty("qGroupOptions")]
		IEnumerable<SearchGroupOptions> GroupOptions { get; set; }

		[JsonProperty("qGroupItemOptions")]
		IEnumerable<SearchGroupItemOptions> GroupItemOptions { get; set; }
	}
}
