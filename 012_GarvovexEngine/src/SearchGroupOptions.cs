using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchGroupOptions"/>.
	/// </summary>
	[ValueClass]
	public class SearchGroupOptions : ISearchGroupOptions
	{
		[JsonProperty("qGroupType")]
		public SearchGroupType GroupType { get; set; }

		[JsonProperty("qOffset")]
		public int Offset { get; set; }

		[JsonProperty("qCount")]
		public int Count { get; set; }
	}
}
