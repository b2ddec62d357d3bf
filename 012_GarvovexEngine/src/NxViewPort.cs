using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxViewPort"/>.
	/// </summary>
	[ValueClass]
	public class NxViewPort : INxViewPort
	{
		[JsonProperty("qWidth")]
		public int Width { get; set; }

		[JsonProperty("qHeight")]
		public int Height { get; set; }

		[JsonProperty("qZoomLevel")]
		public int ZoomLevel { get; set; }
	}
}
