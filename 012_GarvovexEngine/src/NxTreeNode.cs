using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTreeNode"/>.
	/// </summary>
	[ValueClass]
	public class NxTreeNode : INxTreeNode
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		/// <summary>
		/// A new node's Value is 0, not NaN.
		/// </summary>
		[JsonProperty("qValue")]
		public double Value { get; set; }

		[JsonProperty("qElemNo")]
		public int ElemNo { get; set; }

		[JsonProperty("qGroupPos")]
		public int GroupPos { get; set; }

		[JsonProperty("qGroupSize")]
		public int GroupSize { get; set; }

		[JsonProperty("qRow")]
		public int Row { get; set; }

		[JsonProperty("qType")]
		public NxDimCellType Type { get; set; }

		[JsonProperty("qValues")]
		public IEnumerable<NxTreeValue> Values { get; set; }

		/// <summary>
		/// Child nodes are the same type, so a tree of any depth is one NxTreeNode.
		/// </summary>
		[JsonProperty("qNodes")]
		public IEnumerable<NxTreeNode> Nodes { get; set; }

		[JsonProperty("qAttrExps")]
		public NxAttributeExpressionValues AttrExps { get; set; }

		[JsonProperty("qAttrDims")]
		public NxAttributeDimValues AttrDims { get; set; }

		/// <summary>
		/// MaxPos and MinNeg are separate lists. Their lengths are not tied to Values or to each
		/// other here.
		/// </summary>
		[JsonProperty("qMaxPos")]
		public IEnumerable<double> MaxPos { get; set; }

		[JsonProperty("qMinNeg")]
		public IEnumerable<double> MinNeg { get; set; }

		[JsonProperty("qCanExpand")]
		public bool CanExpand { get; set; }

		[JsonProperty("qCanCollapse")]
		public bool CanCollapse { get; set; }

		[JsonProperty("qState")]
		public StateEnumType State { get; set; }

		/// <summary>
		/// This is a list of ints with no length check here.
		/// </summary>
		[JsonProperty("qTreePath")]
		public IEnumerable<int> TreePath { get; set; }
	}
}
