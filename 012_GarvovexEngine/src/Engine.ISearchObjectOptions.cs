/*
 * Object search options: attribute names and character encoding, matching two of the four settings
 * in ISearchCombinationOptions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchObjectOptions
	{
		[JsonProperty("qAttributes")]
		IEnumerable<string> Attributes { get; set; }

		[JsonProperty("qCharEncoding")]
		CharEncodingType CharEncoding { get; set; }
	}
}
