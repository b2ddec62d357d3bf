using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxPivotDimensionCell"/>.
	/// </summary>
	[ValueClass]
	public class NxPivotDimensionCell : INxPivotDimensionCell
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		[JsonProperty("qElemNo")]
		public int ElemNo { get; set; }

		/// <summary>
		/// This defaults to 0 on a new instance, not NaN as NxCell.Num does, so an unset value
		/// reads as a real zero.
		/// </summary>
		[JsonProperty("qValue")]
		public double Value { get; set; }

		[JsonProperty("qCanExpand")]
		public bool CanExpand { get; set; }

		[JsonProperty("qCanCollapse")]
		public bool CanCollapse { get; set; }

		[JsonProperty("qType")]
		public NxDimCellType Type { get; set; }

		[JsonProperty("qUp")]
		public int Up { get; set; }

		[JsonProperty("qDown")]
		public int Down { get; set; }

		/// <summary>
		/// SubNodes nest the same type, so one cell can hold a whole subtree.
		/// </summary>
		[JsonProperty("qSubNodes")]
		public IEnumerable<NxPivotDimensionCell> SubNodes { get; set; }

		[JsonProperty("qAttrExps")]
		public NxAttributeExpressionValues AttrExps { get; set; }

		[JsonProperty("qAttrDims")]
		public NxAttributeDimValues AttrDims { get; set; }
	}
}
