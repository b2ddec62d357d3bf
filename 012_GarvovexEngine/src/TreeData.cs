using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// PropertiesFor links this definition to the TreeData layout type; the string must match that
	/// type's full name.
	/// </summary>
	[JsonObject]
	[ValueClass()]
	[PropertiesFor("Garvovex.Engine.TreeData")]
	public class TreeDataDef : AbstractStructure, ITreeDataDef
	{
		#region Properties

		/// <summary>
		/// State name used to get the selections. If not set or set to an empty string, then the valueof state name used by the tree data is determined by an ObjectExcludeInOriginalState property. 
		/// </summary>
		[JsonProperty("qStateName")]
		public string StateName { get { return Get<string>("qStateName"); } set { Set("qStateName", value); } }

		/// <summary>
		/// Specified the dimensions in the tree. Minimum number of dimensions is 1 and maximum is 64. 
		/// </summary>
		[JsonProperty("qDimensions")]
		public IEnumerable<NxTreeDimensionDef> Dimensions { get { return Get<IEnumerable<NxTreeDimensionDef>>("qDimensions"); } set { Set("qDimensions", value); } }

		/// <summary>
		/// When sorting, all the first level nodes (dimension values of the first dimension) are sorted locally.
		/// </summary>
		[JsonProperty("qInterColumnSortOrder")]
		public IEnumerable<int> InterColumnSortOrder { get { return Get<IEnumerable<int>>("qInterColumnSortOrder"); } set { Set("qInterColumnSortOrder", value); } }

		/// <summary>
		/// Specifies whether zero values should be suppressed in cells. Value 0 means that zero values should not be suppressed and 1 that zero-values should be suppressed.

		/// </summary>
		[JsonProperty("qSuppressZero")]
		public bool SuppressZero { get { return Get<bool>("qSuppressZero"); } set { Set("qSuppressZero", value); } }

		/// <summary>
		/// Specifies whether missing values should be suppressed in cells. Value 0 means that missing values should not be suppressed and 1 that missing values should be suppressed.

		/// </summary>
		[JsonProperty("qSuppressMissing")]
		public bool SuppressMissing { get { return Get<bool>("qSuppressMissing"); } set { Set("qSuppressMissing", value); } }

		/// <summary>
		/// This property indecates whether to open the tree data fully expanded if the amount of data is limited.
		/// </summary>
		[JsonProperty("qOpenFullyExpanded")]
		public bool OpenFullyExpanded { get { return Get<bool>("qOpenFullyExpanded"); } set { Set("qOpenFullyExpanded", value); } }

		/// <summary>
		/// Setting to true will generate missing combinations in a cross table. Setting is false will not generate missing combinations.

		/// </summary>
		[JsonProperty("qPopulateMissing")]
		public bool PopulateMissing { get { return Get<bool>("qPopulateMissing"); } set { Set("qPopulateMissing", value); } }

		/// <summary>
		/// If the calc condition is not fulfilled, then the data will be empty and a text is shown instead.

		/// </summary>
		[JsonProperty("qCalcCondition")]
		public NxCalcCond CalcCondition { get { return Get<NxCalcCond>("qCalcCondition"); } set { Set("qCalcCondition", value); } }

		/// <summary>
		/// Title of the tree.
		/// </summary>
		[JsonProperty("qTitle")]
		public StringExpr Title { get { return Get<StringExpr>("qTitle"); } set { Set("qTitle", value); } }

		/// <summary>
		/// When initial rows needs to be fetched you specify how to fetch the rows via options here.

		/// </summary>
		[JsonProperty("qInitialDataFetch")]
		public IEnumerable<NxTreeDataOption> InitialDataFetch { get { return Get<IEnumerable<NxTreeDataOption>>("qInitialDataFetch"); } set { Set("qInitialDataFetch", value); } }

		/// <summary>
		/// Indicates the expanded state of each node in the tree data. This is a transient property and will not be saved.

		/// </summary>
		[JsonProperty("qExpansionState")]
		public IEnumerable<ExpansionData> ExpansionState { get { return Get<IEnumerable<ExpansionData>>("qExpansionState"); } set { Set("qExpansionState", value); } }

		/// <summary>
		/// Measures used when fetching tree data. No measures defined in the array results in default measures Sum(Sales). Measures beyond maximum of 300 are discarded.
		/// </summary>
		[JsonProperty("qValueExprs")]
		public IEnumerable<NxMeasure> ValueExprs { get { return Get<IEnumerable<NxMeasure>>("qValueExprs"); } set { Set("qValueExprs", value); } }

		/// <summary>
		/// Evaluate tree data cells as a combination of set analysis and current selections. For example, entering Year={2010} performs a calculation for cells using Sum({<Year=2010>} Sales) instead of the default Sum(Sales).

		/// </summary>
		[JsonProperty("qContextSetExpression")]
		public string ContextSetExpression { get { return Get<string>("qContextSetExpression"); } set { Set("qContextSetExpression", value); } }

		#endregion

		#region Construction

		/// <summary>
		/// Creates a new instance of TreeDataDef.  All properties are initialized to their default values.
		/// </summary>
		public TreeDataDef()
		{
			// Default property initialization.
			Set("qDimensions", Enumerable.Empty<NxTreeDimensionDef>());
			// Empty sequences rather than null, so that code enumerating a newly built definition
			// does not meet a null collection.
			Set("qInterColumnSortOrder", Enumerable.Empty<int>());
			// The flags are written explicitly as false so the store holds an entry for each of
			// them from the start.
			Set("qSuppressZero", false);
			Set("qSuppressMissing", false);
			Set("qOpenFullyExpanded", false);
			Set("qPopulateMissing", false);
			Set("qInitialDataFetch", Enumerable.Empty<NxTreeDataOption>());
			Set("qExpansionState", Enumerable.Empty<ExpansionData>());
			// Left empty, so no measures are defined until the caller adds them.
			Set("qValueExprs", Enumerable.Empty<NxMeasure>());
		}

		#endregion
	}

	/// <summary>
	/// LayoutFor pairs this layout with TreeDataDef by full type name, mirroring the PropertiesFor
	/// attribute on that definition.
	/// </summary>
	[JsonObject]
	[ValueClass()]
	[LayoutFor("Garvovex.Engine.TreeDataDef")]
	public class TreeData : AbstractStructure, ITreeData
	{
		#region Properties

		/// <summary>
		/// State name used to get the selections. 
		/// </summary>
		[JsonProperty("qStateName")]
		public string StateName { get { return Get<string>("qStateName"); } set { Set("qStateName", value); } }

		/// <summary>
		/// Number of nodes returned in each of the pages (qTreeDataPages).
		/// </summary>
		[JsonProperty("qNodesOnDim")]
		public IEnumerable<int> NodesOnDim { get { return Get<IEnumerable<int>>("qNodesOnDim"); } set { Set("qNodesOnDim", value); } }

		/// <summary>
		/// Indicates whether a calc condition was evaluated and not fulfilled. In that case, qTreeDataPages is empty.

		/// </summary>
		[JsonProperty("qError")]
		public NxValidationError Error { get { return Get<NxValidationError>("qError"); } set { Set("qError", value); } }

		/// <summary>
		/// This property will tell the frontend which dimensions has other values. This information is calculated when qHasOtherValues is set to 1 and maximum sorting cost has not been reached.

		/// </summary>
		[JsonProperty("qDimensionInfo")]
		public IEnumerable<NxTreeDimensionInfo> DimensionInfo { get { return Get<IEnumerable<NxTreeDimensionInfo>>("qDimensionInfo"); } set { Set("qDimensionInfo", value); } }

		/// <summary>
		/// This property will tell the frontend what the inter column sort order will look like after that the sorting has been performed.

		/// </summary>
		[JsonProperty("qEffectiveInterColumnSortOrder")]
		public IEnumerable<int> EffectiveInterColumnSortOrder { get { return Get<IEnumerable<int>>("qEffectiveInterColumnSortOrder"); } set { Set("qEffectiveInterColumnSortOrder", value); } }

		/// <summary>
		/// Indicates whether a grid has other values. In a list object or a selection tool object, this means that the list has other values. In a pivot table or a straight table, this means that the table has a column corresponding to other values.

		/// </summary>
		[JsonProperty("qHasOtherValues")]
		public bool HasOtherValues { get { return Get<bool>("qHasOtherValues"); } set { Set("qHasOtherValues", value); } }

		/// <summary>
		/// Title of the tree.
		/// </summary>
		[JsonProperty("qTitle")]
		public string Title { get { return Get<string>("qTitle"); } set { Set("qTitle", value); } }

		/// <summary>
		/// Last expanded position. This property can only be used when the dimension is a hierarchy.

		/// </summary>
		[JsonProperty("qLastExpandedPos")]
		public NxCellPosition LastExpandedPos { get { return Get<NxCellPosition>("qLastExpandedPos"); } set { Set("qLastExpandedPos", value); } }

		/// <summary>
		/// If qError indicates a condition not fulfilled, then this value will be set and qTreeDataPages will be empty.

		/// </summary>
		[JsonProperty("qCalcCondMsg")]
		public string CalcCondMsg { get { return Get<string>("qCalcCondMsg"); } set { Set("qCalcCondMsg", value); } }

		/// <summary>
		/// Tree data. Contains the rows in the result.
		/// </summary>
		[JsonProperty("qTreeDataPages")]
		public IEnumerable<NxTreeNode> TreeDataPages { get { return Get<IEnumerable<NxTreeNode>>("qTreeDataPages"); } set { Set("qTreeDataPages", value); } }

		/// <summary>
		/// Information about each measure in the output.
		/// </summary>
		[JsonProperty("qMeasureInfo")]
		public IEnumerable<NxMeasureInfo> MeasureInfo { get { return Get<IEnumerable<NxMeasureInfo>>("qMeasureInfo"); } set { Set("qMeasureInfo", value); } }

		#endregion

		#region Construction

		/// <summary>
		/// Creates a new instance of TreeData.  All properties are initialized to their default values.
		/// </summary>
		public TreeData()
		{
			// Default property initialization
			Set("qNodesOnDim", Enumerable.Empty<int>());
			// Collections start empty rather than null, so a layout built locally can be
			// enumerated before any data arrives.
			Set("qDimensionInfo", Enumerable.Empty<NxTreeDimensionInfo>());
			Set("qEffectiveInterColumnSortOrder", Enumerable.Empty<int>());
			Set("qTreeDataPages", Enumerable.Empty<NxTreeNode>());
			// StateName, Title, Error and the other scalar or object entries are not set here, so
			// they read back as their type defaults until a value is received.
			Set("qMeasureInfo", Enumerable.Empty<NxMeasureInfo>());
		}

		#endregion
	}
}
