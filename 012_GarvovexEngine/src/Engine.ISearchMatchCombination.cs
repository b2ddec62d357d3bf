/*
 * One combination of field matches, identified by an int id and listing SearchFieldMatch entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchMatchCombination
	{
		[JsonProperty("qId")]
		int Id { get; set; }

		[JsonProperty("qFieldMatches")]
		IEnumerable<SearchFieldMatch> FieldMatches { get; set; }
	}
}
