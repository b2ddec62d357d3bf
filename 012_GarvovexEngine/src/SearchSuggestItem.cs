using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchSuggestItem"/>.
	/// </summary>
	[ValueClass]
	public class SearchSuggestItem : ISearchSuggestItem
	{
		[JsonProperty("qValue")]
		public string Value { get; set; }

		[JsonProperty("qTerm")]
		public int Term { get; set; }
	}
}
