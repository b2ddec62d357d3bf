using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IRect"/>.
	/// </summary>
	[ValueClass]
	public class Rect : IRect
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
