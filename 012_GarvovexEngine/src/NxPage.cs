using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxPage"/>.
	/// </summary>
	[ValueClass]
	public class NxPage : INxPage
	{
		[JsonProperty("qLeft")]
		public int Left { get; set; }

		[JsonProperty("qTop")]
		public int Top { get; set; }

		[JsonProperty("qWidth")]
		public int Width { get; set; }

		[JsonProperty("qHeight")]
		public int Height { get; set; }
	}
}
