/*
 * Pairs an int field reference with the list of SearchTermResult entries for that field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchFieldDictionary
	{
		/// <summary>
		/// The field is referenced by int, not by name.
		/// </summary>
		[JsonProperty("qField")]
		int Field { get; set; }

		[JsonProperty("qResult")]
		IEnumerable<SearchTermResult> Result { get; set; }
	}
}
