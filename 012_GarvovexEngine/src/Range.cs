using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IRange"/>.
	/// </summary>
	[ValueClass]
	public class Range : IRange
	{
		[JsonProperty("qMin")]
		public double Min { get; set; }

		[JsonProperty("qMax")]
		public double Max { get; set; }

		[JsonProperty("qMinInclEq")]
		public bool MinInclEq { get; set; }

		[JsonProperty("qMaxInclEq")]
		public bool MaxInclEq { get; set; }
	}
}
