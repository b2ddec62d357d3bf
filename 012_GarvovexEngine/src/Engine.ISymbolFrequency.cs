/*
 * Pairs a SymbolValue with its frequency, held as a long.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISymbolFrequency
	{
		[JsonProperty("qSymbol")]
		SymbolValue Symbol { get; set; }

		[JsonProperty("qFrequency")]
		long Frequency { get; set; }
	}
}
