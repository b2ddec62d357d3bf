/*
 * One key/value pair of strings, serialized under qKey and qValue.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchAttribute
	{
		[JsonProperty("qKey")]
		string Key { get; set; }

		[JsonProperty("qValue")]
		string Value { get; set; }
	}
}
