/*
 * One field's match data: an int field reference, long value numbers, int term numbers and a match
 * count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchFieldMatch
	{
		[JsonProperty("qField")]
		int Field { get; set; }

		[JsonProperty("qValues")]
		IEnumerable<long> Values { get; set; }

		[JsonProperty("qTerms")]
		IEnumerable<int> Terms { get; set; }

		/// <summary>
		/// Held as its own int, separate from the length of Values.
		/// </summary>
		[JsonProperty("qNoOfMatches")]
		int NoOfMatches { get; set; }
	}
}
