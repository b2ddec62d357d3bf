using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchGroupItem"/>.
	/// </summary>
	[ValueClass]
	public class SearchGroupItem : ISearchGroupItem
	{
		[JsonProperty("qItemType")]
		public SearchGroupItemType ItemType { get; set; }

		/// <summary>
		/// A separate count from ItemMatches; nothing here keeps the two equal.
		/// </summary>
		[JsonProperty("qTotalNumberOfMatches")]
		public int TotalNumberOfMatches { get; set; }

		[JsonProperty("qIdentifier")]
		public string Identifier { get; set; }

		[JsonProperty("qItemMatches")]
		public IEnumerable<SearchGroupItemMatch> ItemMatches { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		public IEnumerable<int> SearchTermsMatched { get; set; }

		/// <summary>
		/// Uses SearchFieldMatchType, so a new item holds that enum's zero value.
		/// </summary>
		[JsonProperty("qMatchType")]
		public SearchFieldMatchType MatchType { get; set; }
	}
}
