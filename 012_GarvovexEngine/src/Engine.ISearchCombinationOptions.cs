/*
 * Options for combined searches: which fields to search, a context mode, a character encoding and
 * a list of attribute names, all serialized with keys that add a leading q.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchCombinationOptions
	{
		[JsonProperty("qSearchFields")]
		IEnumerable<string> SearchFields { get; set; }

		[JsonProperty("qContext")]
		SearchContextType Context { get; set; }

		[JsonProperty("qCharEncoding")]
		CharEncodingType CharEncoding { get; set; }

		[JsonProperty("qAttributes")]
		IEnumerable<string> Attributes { get; set; }
	}
}
