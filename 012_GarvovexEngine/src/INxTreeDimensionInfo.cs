using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	/// <summary>
	/// Used for getting values from inline dimensions in the properties of a tree object.<br />
	/// Since a tree object. And a pivottable have a common base class this interface can be used for both.<br />
	/// </summary>
	/// <remarks>
	/// <list type="table">
	/// <item>
    /// <term>As parameter (request)</term>
    /// <description>From create object in client</description>
    /// </item>
    /// <item>
    /// <term>As function response (result)</term>
    /// <description> Create session object result</description>
    /// </item>
    /// </list>
    /// </remarks>
	[JsonObject]
	[ValueClass]
    [LayoutFor("Garvovex.Engine.NxInlineDimensionDef")]
    public interface INxTreeDimensionInfo : IAbstractStructure
    {
		/// <summary>
		/// Dimension title. (IN)
		/// </summary>
		[JsonProperty(PropertyName = "qFallbackTitle")]
		string FallbackTitle { get; set; }

		/// <summary>
		/// Approximate maximum number of characters per row/cell, data dependent. (IN)
		/// </summary>
		[JsonProperty(PropertyName = "qApprMaxGlyphCount")]
		int ApprMaxGlyphCount { get; set; }

		/// <summary>
		/// Total number of distinct dimension values, independent of the current selection in the app, data dependent. (IN)
		/// </summary>
		[JsonProperty(PropertyName = "qCardinal")]
		int Cardinal { get; set; }

		/// <summary>
		/// Flag indicating if the dimension is locked or not. (IN)
		/// </summary>
		[JsonProperty(PropertyName = "qLocked")]
		bool Locked { get; set; }

		/// <summary>
		/// Sorting order. (IN)
		/// </summary>
		[JsonProperty(PropertyName = "qSortIndicator")]
		NxSortIndicatorType SortIndicator { get; set; }

		/// <summary>
		/// In a dimension referring to a group this property contains the labels for each group, same as qFallbackTitle. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qGroupFallbackTitles")]
		IEnumerable<string> GroupFallbackTitles { get; set; }

		/// <summary>
		/// In a dimension referring to a group this is the group level. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qGroupPos")]
		int GroupPos { get; set; }

		/// <summary>
		/// Dimension state. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qStateCounts")]
        NxStateCounts StateCounts { get; set; }

		/// <summary>
		/// Field tags. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qTags")]
		IEnumerable<string> Tags { get; set; }

		/// <summary>
		/// Validation error details. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qError")]
        NxValidationError Error { get; set; }

		/// <summary>
		/// Type of dimension. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qDimensionType")]
		NxDimensionType DimensionType { get; set; }

		/// <summary>
		/// Flag that indicates if the dimension is sorted descending by default. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qReverseSort")]
		bool ReverseSort { get; set; }

		/// <summary>
		/// The grouping type. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qGrouping")]
		NxGrpType Grouping { get; set; }

		/// <summary>
		/// Flag indicating if the dimension is a semantic field (calendar). (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qIsSemantic")]
		bool IsSemantic { get; set; }

		/// <summary>
		/// Auto generated whole number format based on field attributes at the time of exchanging metadata. (OUT)<br />
		/// NOTE: "Auto" calendar number formats and other exceptions will not be included!
		/// </summary>
		[JsonProperty(PropertyName = "qNumFormat")]
		FieldAttributes NumFormat { get; set; }

		/// <summary>
		/// Flag indicating if qNumFormat is auto generated or overridden in the property panel. (OUT)<br />
		/// NOTE: Always false for "Auto" calendar number formats and other exceptions!
		/// </summary>
		[JsonProperty(PropertyName = "qIsAutoFormat")]
		bool IsAutoFormat { get; set; }

		/// <summary>
		/// List of group field defs, available only if field is used as permanent group in any group. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qGroupFieldDefs")]
		IEnumerable<string> GroupFieldDefs { get; set; }

		/// <summary>
		/// Minimum value according to data model, data dependent. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qMin")]
		double Min { get; set; }

		/// <summary>
		/// Maximum value according to data model, data dependent. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qMax")]
		double Max { get; set; }

		/// <summary>
		/// Flag indicating if an axis should be continuous. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qContinuousAxes")]
		bool ContinuousAxes { get; set; }

		/// <summary>
		/// Flag indicating if field is cyclic. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qIsCyclic")]
		bool IsCyclic { get; set; }

		/// <summary>
		/// Flag set to true if this dimension/attribute is a derived field generated in extended metadata. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qDerivedField")]
		bool DerivedField { get; set; }

		/// <summary>
		/// Measure Info for all measures in result set. Only applicable for certain vizs. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qMeasureInfo")]
		IEnumerable<NxMeasureInfo> MeasureInfo { get; set; }

		/// <summary>
		/// Attribute dimension info used in a master dimension (null if none). (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qAttrExprInfo")]
		IEnumerable<NxAttrExprInfo> AttrExprInfo { get; set; }

		/// <summary>
		/// Attribute dimension info used in a master dimension (null if none). (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qAttrDimInfo")]
		IEnumerable<NxAttrDimInfo> AttrDimInfo { get; set; }

		/// <summary>
		/// Warning message text when the measure is conditionally shown or hidden. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qCalcCondMsg")]
		string CalcCondMsg { get; set; }

		/// <summary>
		/// Set to true for calculated dimension. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qIsCalculated")]
		bool IsCalculated { get; set; }

		/// <summary>
		/// Set to true if there only exists one dimension value in the table independent of and selections that may be done in the app. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qIsOneAndOnlyOne")]
        bool IsOneAndOnlyOne { get; set; }

		/// <summary>
		/// Dimension/attribute cardinalities over different search criteria, data dependent. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qCardinalities")]
		NxCardinalities Cardinalities { get; set; }

		/// <summary>
		/// Library id. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qLibraryId")]
		string LibraryId { get; set; }

		/// <summary>
		/// If qLibraryId is set this might be the actual dimension name in the library. (OUT)
		/// </summary>
		[JsonProperty(PropertyName = "qEffectiveDimensionName")]
		string EffectiveDimensionName { get; set; }
    }
}
