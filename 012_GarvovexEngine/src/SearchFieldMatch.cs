using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchFieldMatch"/>.
	/// </summary>
	[ValueClass]
	public class SearchFieldMatch : ISearchFieldMatch
	{
		[JsonProperty("qField")]
		public int Field { get; set; }

		[JsonProperty("qValues")]
		public IEnumerable<long> Values { get; set; }

		[JsonProperty("qTerms")]
		public IEnumerable<int> Terms { get; set; }

		[JsonProperty("qNoOfMatches")]
		public int NoOfMatches { get; set; }
	}
}
