using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISearchCharRange"/>.
	/// </summary>
	[ValueClass]
	public class SearchCharRange : ISearchCharRange
	{
		[JsonProperty("qCharPos")]
		public int CharPos { get; set; }

		[JsonProperty("qCharCount")]
		public int CharCount { get; set; }

		[JsonProperty("qTerm")]
		public int Term { get; set; }
	}
}
