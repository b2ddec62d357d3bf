/*
 * One term text with its element number and a list of SearchCharRange spans, the same range type
 * ISearchGroupItemMatch uses.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchTermResult
	{
		[JsonProperty("qText")]
		string Text { get; set; }

		[JsonProperty("qElemNumber")]
		int ElemNumber { get; set; }

		[JsonProperty("qRanges")]
		IEnumerable<SearchCharRange> Ranges { get; set; }
	}
}
