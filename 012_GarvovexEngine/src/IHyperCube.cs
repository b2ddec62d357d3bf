using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="HyperCube"/>.
	/// </summary>
	[ValueClass]
	public interface IHyperCube : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }

		[JsonProperty("qSize")]
		Size Size { get; set; }

		[JsonProperty("qError")]
		NxValidationError Error { get; set; }

		/// <summary>
		/// DimensionInfo and MeasureInfo are the layout side of HyperCubeDef.Dimensions and
		/// Measures.
		/// </summary>
		[JsonProperty("qDimensionInfo")]
		IEnumerable<NxDimensionInfo> DimensionInfo { get; set; }

		[JsonProperty("qMeasureInfo")]
		IEnumerable<NxMeasureInfo> MeasureInfo { get; set; }

		/// <summary>
		/// This is the order in effect. The requested order is HyperCubeDef.InterColumnSortOrder.
		/// </summary>
		[JsonProperty("qEffectiveInterColumnSortOrder")]
		IEnumerable<int> EffectiveInterColumnSortOrder { get; set; }

		[JsonProperty("qGrandTotalRow")]
		IEnumerable<NxCell> GrandTotalRow { get; set; }

		/// <summary>
		/// The three page lists need distinct JSON names; Newtonsoft rejects a type with duplicate
		/// member names.
		/// </summary>
		[JsonProperty("qDataPages")]
		IEnumerable<NxDataPage> DataPages { get; set; }

		[JsonProperty("qPivotDataPages")]
		IEnumerable<NxPivotPage> PivotDataPages { get; set; }

		[JsonProperty("qStackedDataPages")]
		IEnumerable<NxStackPage> StackedDataPages { get; set; }

		[JsonProperty("qMode")]
		NxHypercubeMode Mode { get; set; }

		[JsonProperty("qNoOfLeftDims")]
		int NoOfLeftDims { get; set; }

		[JsonProperty("qIndentMode")]
		bool IndentMode { get; set; }

		[JsonProperty("qLastExpandedPos")]
		NxCellPosition LastExpandedPos { get; set; }

		[JsonProperty("qHasOtherValues")]
		bool HasOtherValues { get; set; }

		[JsonProperty("qTitle")]
		string Title { get; set; }

		[JsonProperty("qTreeNodesOnDim")]
		IEnumerable<int> TreeNodesOnDim { get; set; }

		[JsonProperty("qCalcCondMsg")]
		string CalcCondMsg { get; set; }

		[JsonProperty("qColumnOrder")]
		IEnumerable<int> ColumnOrder { get; set; }
	}
}
