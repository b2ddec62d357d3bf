using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISize"/>.
	/// </summary>
	[ValueClass]
	public class Size : ISize
	{
		[JsonProperty("qcx")]
		public int cx { get; set; }

		[JsonProperty("qcy")]
		public int cy { get; set; }
	}
}
