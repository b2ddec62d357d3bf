/*
 * Holds only the list of field names a value search covers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchValueOptions
	{
		[JsonProperty("qSearchFields")]
		IEnumerable<string> SearchFields { get; set; }
	}
}
