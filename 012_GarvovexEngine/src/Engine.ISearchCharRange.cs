/*
 * A character span given by a start position and a count, plus an int Term value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchCharRange
	{
		[JsonProperty("qCharPos")]
		int CharPos { get; set; }

		[JsonProperty("qCharCount")]
		int CharCount { get; set; }

		[JsonProperty("qTerm")]
		int Term { get; set; }
	}
}
