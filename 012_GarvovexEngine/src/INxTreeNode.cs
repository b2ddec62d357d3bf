using Newtonsoft.Json;
using System.Collections.Generic;
namespace Garvovex.Engine
{
	/// <summary>
	/// A node in the tree.<br />
	/// </summary>
	/// <remarks>
	/// <list type="table">
	/// <item>
    /// <term>As function response (result)</term>
    /// <description>Result structure for GetTreeData</description>
    /// </item>
    /// </list>
    /// </remarks>
	[ValueClass]
    public interface INxTreeNode
    {
		/// <summary>
		/// Value displayed as dimension value text for the current dimension.
		/// </summary>
		[JsonProperty(PropertyName = "qText")]
		string Text { get; set; }

		/// <summary>
		/// Value displayed for the measure value.<br />
		/// If we are in a recursive dimension, there is no measure value (but there can be multiple dimensions).
		/// </summary>
		[JsonProperty(PropertyName = "qValue")]
		double Value { get; set; }

		/// <summary>
		/// Element number (DEPRECATED. Use treePath).
		/// </summary>
		[JsonProperty(PropertyName = "qElemNo")]
		int ElemNo { get; set; }

		/// <summary>
		/// Group position.
		/// </summary>
		[JsonProperty(PropertyName = "qGroupPos")]
		int GroupPos { get; set; }

		/// <summary>
		/// Group size.
		/// </summary>
		[JsonProperty(PropertyName = "qGroupSize")]
		int GroupSize { get; set; }

		/// <summary>
		/// Always zero (kept for backward compatibility).
		/// </summary>
		[JsonProperty(PropertyName = "qRow")]
		int Row { get; set; }

		/// <summary>
		/// Type of cell (element of arrays qDimensionInfo or qMeasureInfo in CeTreeInfo).
		/// </summary>
		[JsonProperty(PropertyName = "qType")]
		NxDimCellType Type { get; set; }

		/// <summary>
		/// Array of zero or more cells (value/text pairs), corresponding the element of the array qMeasureInfo.<br />
		/// More than one cell occurs when lasso is combined with a trendline, where each considered combination of X and Y measures, respectively, corresponds to a cell.<br />
		/// If omitted, it means that this node is in a non-last dimension (because recursive dimension does a measure).<br />
		/// No sub-elements of this node with type A or R may have qValues, and no sub-elements of this nodes with type D or E may have qNodes but qValues.<br />
		/// If some node has members with different nesting depths, for instance some node has qValues but no qNodes (type A or R), while another node has qNodes but no qValues (type D or E), the qValues takes preference.
		/// </summary>
		[JsonProperty(PropertyName = "qValues")]
		IEnumerable<NxTreeValue> Values { get; set; }

		/// <summary>
		/// Array of zero or more sub-nodes.<br />
		/// No sub-elements of this node with type A or R may have qValues, and no sub-elements of this nodes with type D or E may have qNodes but qValues.<br />
		/// If some node has members with different nesting depths, for instance some node has qValues but no qNodes (type A or R), while another node has qNodes but no qValues (type D or E), the qValues takes preference.
		/// </summary>
		[JsonProperty(PropertyName = "qNodes")]
		IEnumerable<NxTreeNode> Nodes { get; set; }

		/// <summary>
		/// Attribute expressions.
		/// </summary>
		[JsonProperty(PropertyName = "qAttrExps")]
		NxAttributeExpressionValues AttrExps { get; set; }

		/// <summary>
		/// Attribute dimensions.
		/// </summary>
		[JsonProperty(PropertyName = "qAttrDims")]
		NxAttributeDimValues AttrDims { get; set; }

		/// <summary>
		/// Max positive value.
		/// </summary>
		[JsonProperty(PropertyName = "qMaxPos")]
		IEnumerable<double> MaxPos { get; set; }

		/// <summary>
		/// Min negative value.
		/// </summary>
		[JsonProperty(PropertyName = "qMinNeg")]
		IEnumerable<double> MinNeg { get; set; }

		/// <summary>
		/// Can expand flag.
		/// </summary>
		[JsonProperty(PropertyName = "qCanExpand")]
		bool CanExpand { get; set; }

		/// <summary>
		/// Can collapse flag.
		/// </summary>
		[JsonProperty(PropertyName = "qCanCollapse")]
		bool CanCollapse { get; set; }

		/// <summary>
		/// State of the element. (Checked, selected, etc) (DEPRECATED. Not used).
		/// </summary>
		[JsonProperty(PropertyName = "qState")]
		StateEnumType State { get; set; }

		/// <summary>
		/// The path of children indexes to this node within the TreeData.
		/// </summary>
		[JsonProperty(PropertyName = "qTreePath")]
		IEnumerable<int> TreePath { get; set; }
    }
}
