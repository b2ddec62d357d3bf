using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTreeRangeSelectInfo"/>.
	/// </summary>
	[ValueClass]
	public class NxTreeRangeSelectInfo : INxTreeRangeSelectInfo
	{
		[JsonProperty("qRange")]
		public Range Range { get; set; }

		[JsonProperty("qMeasureIx")]
		public int MeasureIx { get; set; }

		[JsonProperty("qDimensionIx")]
		public int DimensionIx { get; set; }
	}
}
