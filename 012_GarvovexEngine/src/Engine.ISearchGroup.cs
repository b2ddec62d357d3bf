/*
 * One search result group: an int id, its group type, the search terms it matched, a total item
 * count and its items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchGroup
	{
		[JsonProperty("qId")]
		int Id { get; set; }

		[JsonProperty("qGroupType")]
		SearchGroupType GroupType { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		IEnumerable<int> SearchTermsMatched { get; set; }

		/// <summary>
		/// Held separately from Items, so nothing in this type keeps the two in step.
		/// </summary>
		[JsonProperty("qTotalNumberOfItems")]
		int TotalNumberOfItems { get; set; }

		[JsonProperty("qItems")]
		IEnumerable<SearchGroupItem> Items { get; set; }
	}
}
