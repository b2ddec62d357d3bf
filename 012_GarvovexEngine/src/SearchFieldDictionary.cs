using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchFieldDictionary"/>.
	/// </summary>
	[ValueClass]
	public class SearchFieldDictionary : ISearchFieldDictionary
	{
		[JsonProperty("qField")]
		public int Field { get; set; }

		[JsonProperty("qResult")]
		public IEnumerable<SearchTermResult> Result { get; set; }
	}
}
