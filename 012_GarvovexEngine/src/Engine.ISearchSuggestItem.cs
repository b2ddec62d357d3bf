/*
 * One suggested string value with an int Term value alongside it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchSuggestItem
	{
		[JsonProperty("qValue")]
		string Value { get; set; }

		[JsonProperty("qTerm")]
		int Term { get; set; }
	}
}
