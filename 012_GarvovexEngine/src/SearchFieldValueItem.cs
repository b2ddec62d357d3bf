using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchFieldValueItem"/>.
	/// </summary>
	[ValueClass]
	public class SearchFieldValueItem : ISearchFieldValueItem
	{
		[JsonProperty("qFieldName")]
		public string FieldName { get; set; }

		[JsonProperty("qValues")]
		public IEnumerable<SearchFieldMatchesItem> Values { get; set; }
	}
}
