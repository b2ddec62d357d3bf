/*
 * Top-level search result: the search terms, a total group count and the SearchGroup list
 * returned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchResult
	{
		[JsonProperty("qSearchTerms")]
		IEnumerable<string> SearchTerms { get; set; }

		/// <summary>
		/// A separate int; this type does not tie it to the list length.
		/// </summary>
		[JsonProperty("qTotalNumberOfGroups")]
		int TotalNumberOfGroups { get; set; }

		[JsonProperty("qSearchGroupArray")]
		IEnumerable<SearchGroup> SearchGroupArray { get; set; }
	}
}
