/*
 * A value given both as text and as a double number, each under its own key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISymbolValue
	{
		[JsonProperty("qText")]
		string Text { get; set; }

		[JsonProperty("qNumber")]
		double Number { get; set; }
	}
}
