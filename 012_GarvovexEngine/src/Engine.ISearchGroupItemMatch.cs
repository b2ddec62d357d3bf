/*
 * A single matched text with its field selection mode, a list of SearchCharRange spans and search
 * attributes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISearchGroupItemMatch
	{
		[JsonProperty("qText")]
		string Text { get; set; }

		[JsonProperty("qFieldSelectionMode")]
		SearchFieldSelectionMode FieldSelectionMode { get; set; }

		[JsonProperty("qRanges")]
		IEnumerable<SearchCharRange> Ranges { get; set; }

		/// <summary>
		/// Attributes is a SearchAttributeArray object, not an IEnumerable like Ranges.
		/// </summary>
		[JsonProperty("qAttributes")]
		SearchAttributeArray Attributes { get; set; }
	}
}
