using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="TreeData"/>.
	/// </summary>
	[ValueClass]
	public interface ITreeData : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }

		/// <summary>
		/// This is named qNodesOnDim here, while HyperCube uses qTreeNodesOnDim. Copy between them
		/// by hand.
		/// </summary>
		[JsonProperty("qNodesOnDim")]
		IEnumerable<int> NodesOnDim { get; set; }

		[JsonProperty("qError")]
		NxValidationError Error { get; set; }

		[JsonProperty("qDimensionInfo")]
		IEnumerable<NxTreeDimensionInfo> DimensionInfo { get; set; }

		/// <summary>
		/// As in HyperCube, this is the order in effect. The requested one is
		/// TreeDataDef.InterColumnSortOrder.
		/// </summary>
		[JsonProperty("qEffectiveInterColumnSortOrder")]
		IEnumerable<int> EffectiveInterColumnSortOrder { get; set; }

		[JsonProperty("qHasOtherValues")]
		bool HasOtherValues { get; set; }

		[JsonProperty("qTitle")]
		string Title { get; set; }

		[JsonProperty("qLastExpandedPos")]
		NxCellPosition LastExpandedPos { get; set; }

		[JsonProperty("qCalcCondMsg")]
		string CalcCondMsg { get; set; }

		[JsonProperty("qTreeDataPages")]
		IEnumerable<NxTreeNode> TreeDataPages { get; set; }

		[JsonProperty("qMeasureInfo")]
		IEnumerable<NxMeasureInfo> MeasureInfo { get; set; }
	}
}
