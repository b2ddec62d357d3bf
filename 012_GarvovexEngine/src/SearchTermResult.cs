using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchTermResult"/>.
	/// </summary>
	[ValueClass]
	public class SearchTermResult : ISearchTermResult
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		[JsonProperty("qElemNumber")]
		public int ElemNumber { get; set; }

		[JsonProperty("qRanges")]
		public IEnumerable<SearchCharRange> Ranges { get; set; }
	}
}
