using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IRangeSelectInfo"/>.
	/// </summary>
	[ValueClass]
	public class RangeSelectInfo : IRangeSelectInfo
	{
		[JsonProperty("qRangeLo")]
		public double RangeLo { get; set; }

		[JsonProperty("qRangeHi")]
		public double RangeHi { get; set; }

		[JsonProperty("qMeasure")]
		public string Measure { get; set; }
	}
}
