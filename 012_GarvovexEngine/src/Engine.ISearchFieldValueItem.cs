/*
 * Groups the SearchFieldMatchesItem values for one field, identified here by name rather than by
 * an int.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchFieldValueItem
	{
		[JsonProperty("qFieldName")]
		string FieldName { get; set; }

		[JsonProperty("qValues")]
		IEnumerable<SearchFieldMatchesItem> Values { get; set; }
	}
}
