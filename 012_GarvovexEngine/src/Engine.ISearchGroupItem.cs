/*
 * One item within a search group: its type, identifier, match count, individual matches, matched
 * term list and a match type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchGroupItem
	{
		[JsonProperty("qItemType")]
		SearchGroupItemType ItemType { get; set; }

		/// <summary>
		/// Separate from ItemMatches; this type does not tie the count to that list's length.
		/// </summary>
		[JsonProperty("qTotalNumberOfMatches")]
		int TotalNumberOfMatches { get; set; }

		[JsonProperty("qIdentifier")]
		string Identifier { get; set; }

		[JsonProperty("qItemMatches")]
		IEnumerable<SearchGroupItemMatch> ItemMatches { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		IEnumerable<int> SearchTermsMatched { get; set; }

		[JsonProperty("qMatchType")]
		SearchFieldMatchType MatchType { get; set; }
	}
}
