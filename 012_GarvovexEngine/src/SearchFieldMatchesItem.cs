using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchFieldMatchesItem"/>.
	/// </summary>
	[ValueClass]
	public class SearchFieldMatchesItem : ISearchFieldMatchesItem
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		[JsonProperty("qElemNo")]
		public int ElemNo { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		public IEnumerable<int> SearchTermsMatched { get; set; }
	}
}
