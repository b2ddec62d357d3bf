using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="TreeDataDef"/>.
	/// </summary>
	[ValueClass]
	public interface ITreeDataDef : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }

		[JsonProperty("qDimensions")]
		IEnumerable<NxTreeDimensionDef> Dimensions { get; set; }

		[JsonProperty("qInterColumnSortOrder")]
		IEnumerable<int> InterColumnSortOrder { get; set; }

		/// <summary>
		/// SuppressZero, SuppressMissing, OpenFullyExpanded and PopulateMissing are independent
		/// flags.
		/// </summary>
		[JsonProperty("qSuppressZero")]
		bool SuppressZero { get; set; }

		[JsonProperty("qSuppressMissing")]
		bool SuppressMissing { get; set; }

		[JsonProperty("qOpenFullyExpanded")]
		bool OpenFullyExpanded { get; set; }

		[JsonProperty("qPopulateMissing")]
		bool PopulateMissing { get; set; }

		[JsonProperty("qCalcCondition")]
		NxCalcCond CalcCondition { get; set; }

		/// <summary>
		/// Title is a StringExpr on the definition side; TreeData.Title comes back as a plain
		/// string.
		/// </summary>
		[JsonProperty("qTitle")]
		StringExpr Title { get; set; }

		/// <summary>
		/// This takes NxTreeDataOption entries, not the NxPage used by HyperCubeDef and
		/// ListObjectDef.
		/// </summary>
		[JsonProperty("qInitialDataFetch")]
		IEnumerable<NxTreeDataOption> InitialDataFetch { get; set; }

		[JsonProperty("qExpansionState")]
		IEnumerable<ExpansionData> ExpansionState { get; set; }

		[JsonProperty("qValueExprs")]
		IEnumerable<NxMeasure> ValueExprs { get; set; }

		[JsonProperty("qContextSetExpression")]
		string ContextSetExpression { get; set; }
	}
}
