/*
 * Holds only a list of type names to leave out of object searches.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchObjectInternalOptions
	{
		[JsonProperty("qExcludedTypes")]
		IEnumerable<string> ExcludedTypes { get; set; }
	}
}
