using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Information about each measure. Added for future extensibility.<br />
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
    public interface INxTreeValue
    {
		/// <summary>
		/// Value displayed as dimension value text for the current dimension.
		/// </summary>
		[JsonProperty(PropertyName = "qText")]
		string Text { get; set; }

		/// <summary>
		/// Value displayed for the measure value. Possibly omitted only in the following three cases<br />
		/// - it is a sub-node of a node with type D or E (because it has a mesure value)<br />
		/// - it is a supernode of a node with type A or R (it has a mesure value)<br />
		/// - its type is S or "" (which means that the current node is a supernode to ALL nodes of type A or R) thus there is no measure value for it
		/// </summary>
		[JsonProperty(PropertyName = "qValue")]
		double Value { get; set; }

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
    }
}
