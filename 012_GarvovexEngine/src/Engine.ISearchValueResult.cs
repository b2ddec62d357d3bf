/*
 * Value search output: the search terms and, per field, a SearchFieldValueItem holding matched
 * values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchValueResult
	{
		[JsonProperty("qSearchTerms")]
		IEnumerable<string> SearchTerms { get; set; }

		[JsonProperty("qFieldMatches")]
		IEnumerable<SearchFieldValueItem> FieldMatches { get; set; }
	}
}
