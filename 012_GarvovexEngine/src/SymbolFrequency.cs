using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISymbolFrequency"/>.
	/// </summary>
	[ValueClass]
	public class SymbolFrequency : ISymbolFrequency
	{
		[JsonProperty("qSymbol")]
		public SymbolValue Symbol { get; set; }

		[JsonProperty("qFrequency")]
		public long Frequency { get; set; }
	}
}
