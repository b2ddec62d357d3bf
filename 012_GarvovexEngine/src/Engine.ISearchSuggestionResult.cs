/*
 * Suggestion output: a list of SearchSuggestItem entries and a list of field names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchSuggestionResult
	{
		[JsonProperty("qSuggestions")]
		IEnumerable<SearchSuggestItem> Suggestions { get; set; }

		[JsonProperty("qFieldNames")]
		IEnumerable<string> FieldNames { get; set; }
	}
}
