using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IPoint"/>.
	/// </summary>
	[ValueClass]
	public class Point : IPoint
	{
		[JsonProperty("qx")]
		public int x { get; set; }

		[JsonProperty("qy")]
		public int y { get; set; }
	}
}
