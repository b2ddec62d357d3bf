using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchGroupItemMatch"/>.
	/// </summary>
	[ValueClass]
	public class SearchGroupItemMatch : ISearchGroupItemMatch
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		[JsonProperty("qFieldSelectionMode")]
		public SearchFieldSelectionMode FieldSelectionMode { get; set; }

		/// <summary>
		/// Null when qRanges is absent.
		/// </summary>
		[JsonProperty("qRanges")]
		public IEnumerable<SearchCharRange> Ranges { get; set; }

		/// <summary>
		/// A SearchAttributeArray rather than an IEnumerable like Ranges.
		/// </summary>
		[JsonProperty("qAttributes")]
		public SearchAttributeArray Attributes { get; set; }
	}
}
