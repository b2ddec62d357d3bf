using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchGroup"/>.
	/// </summary>
	[ValueClass]
	public class SearchGroup : ISearchGroup
	{
		[JsonProperty("qId")]
		public int Id { get; set; }

		[JsonProperty("qGroupType")]
		public SearchGroupType GroupType { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		public IEnumerable<int> SearchTermsMatched { get; set; }

		/// <summary>
		/// A separate count from Items. Nothing here ties the two, so they need not agree.
		/// </summary>
		[JsonProperty("qTotalNumberOfItems")]
		public int TotalNumberOfItems { get; set; }

		[JsonProperty("qItems")]
		public IEnumerable<SearchGroupItem> Items { get; set; }
	}
}
