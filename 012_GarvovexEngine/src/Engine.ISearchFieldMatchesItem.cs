/*
 * One matched value: its text, an int element number and the int list of search terms it matched.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchFieldMatchesItem
	{
		[JsonProperty("qText")]
		string Text { get; set; }

		[JsonProperty("qElemNo")]
		int ElemNo { get; set; }

		[JsonProperty("qSearchTermsMatched")]
		IEnumerable<int> SearchTermsMatched { get; set; }
	}
}
