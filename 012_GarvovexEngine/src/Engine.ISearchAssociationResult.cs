/*
 * Search association result as exchanged in JSON: searched field names and terms, per-field
 * dictionaries, matched term combinations and a total count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchAssociationResult
	{
		[JsonProperty("qFieldNames")]
		IEnumerable<string> FieldNames { get; set; }

		[JsonProperty("qSearchTerms")]
		IEnumerable<string> SearchTerms { get; set; }

		[JsonProperty("qFieldDictionaries")]
		IEnumerable<SearchFieldDictionary> FieldDictionaries { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		IEnumerable<SearchMatchCombinations> SearchTermsMatched { get; set; }

		/// <summary>
		/// Stored as int, so the serialized total is limited to the int range.
		/// </summary>
		[JsonProperty("qTotalSearchResults")]
		int TotalSearchResults { get; set; }
	}
}
