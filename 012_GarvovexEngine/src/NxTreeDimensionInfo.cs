using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTreeDimensionInfo"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.NxInlineDimensionDef")]
	public class NxTreeDimensionInfo : AbstractStructure, INxTreeDimensionInfo
	{
		/// <summary>
		/// The keys qFallbackTitle, qCardinal, qDimensionType, qTags and qStateCounts match
		/// NxDimensionInfo, so the same JSON names fill either type. This class is the layout for
		/// NxInlineDimensionDef.
		/// </summary>
		[JsonProperty("qFallbackTitle")]
		public string FallbackTitle { get { return Get<string>("qFallbackTitle"); } set { Set<string>("qFallbackTitle", value); } }

		[JsonProperty("qApprMaxGlyphCount")]
		public int ApprMaxGlyphCount { get { return Get<int>("qApprMaxGlyphCount"); } set { Set<int>("qApprMaxGlyphCount", value); } }

		[JsonProperty("qCardinal")]
		public int Cardinal { get { return Get<int>("qCardinal"); } set { Set<int>("qCardinal", value); } }

		/// <summary>
		/// This is a flag here, while NxStateCounts stores a count under the same key qLocked. The
		/// two types must not be swapped when mapping.
		/// </summary>
		[JsonProperty("qLocked")]
		public bool Locked { get { return Get<bool>("qLocked"); } set { Set<bool>("qLocked", value); } }

		[JsonProperty("qSortIndicator")]
		public NxSortIndicatorType SortIndicator { get { return Get<NxSortIndicatorType>("qSortIndicator"); } set { Set<NxSortIndicatorType>("qSortIndicator", value); } }

		[JsonProperty("qGroupFallbackTitles")]
		public IEnumerable<string> GroupFallbackTitles { get { return Get<IEnumerable<string>>("qGroupFallbackTitles"); } set { Set<IEnumerable<string>>("qGroupFallbackTitles", value); } }

		[JsonProperty("qGroupPos")]
		public int GroupPos { get { return Get<int>("qGroupPos"); } set { Set<int>("qGroupPos", value); } }

		[JsonProperty("qStateCounts")]
		public NxStateCounts StateCounts { get { return Get<NxStateCounts>("qStateCounts"); } set { Set<NxStateCounts>("qStateCounts", value); } }

		[JsonProperty("qTags")]
		public IEnumerable<string> Tags { get { return Get<IEnumerable<string>>("qTags"); } set { Set<IEnumerable<string>>("qTags", value); } }

		/// <summary>
		/// This has the same type and key as NxTrendline.Error.
		/// </summary>
		[JsonProperty("qError")]
		public NxValidationError Error { get { return Get<NxValidationError>("qError"); } set { Set<NxValidationError>("qError", value); } }

		[JsonProperty("qDimensionType")]
		public NxDimensionType DimensionType { get { return Get<NxDimensionType>("qDimensionType"); } set { Set<NxDimensionType>("qDimensionType", value); } }

		[JsonProperty("qReverseSort")]
		public bool ReverseSort { get { return Get<bool>("qReverseSort"); } set { Set<bool>("qReverseSort", value); } }

		/// <summary>
		/// NxGrpType names only NX_GRP_HIERARCHY, at zero.
		/// </summary>
		[JsonProperty("qGrouping")]
		public NxGrpType Grouping { get { return Get<NxGrpType>("qGrouping"); } set { Set<NxGrpType>("qGrouping", value); } }

		[JsonProperty("qIsSemantic")]
		public bool IsSemantic { get { return Get<bool>("qIsSemantic"); } set { Set<bool>("qIsSemantic", value); } }

		[JsonProperty("qNumFormat")]
		public FieldAttributes NumFormat { get { return Get<FieldAttributes>("qNumFormat"); } set { Set<FieldAttributes>("qNumFormat", value); } }

		[JsonProperty("qIsAutoFormat")]
		public bool IsAutoFormat { get { return Get<bool>("qIsAutoFormat"); } set { Set<bool>("qIsAutoFormat", value); } }

		[JsonProperty("qGroupFieldDefs")]
		public IEnumerable<string> GroupFieldDefs { get { return Get<IEnumerable<string>>("qGroupFieldDefs"); } set { Set<IEnumerable<string>>("qGroupFieldDefs", value); } }

		/// <summary>
		/// Min and Max are separate keys. Nothing here keeps Min at or below Max.
		/// </summary>
		[JsonProperty("qMin")]
		public double Min { get { return Get<double>("qMin"); } set { Set<double>("qMin", value); } }

		[JsonProperty("qMax")]
		public double Max { get { return Get<double>("qMax"); } set { Set<double>("qMax", value); } }

		[JsonProperty("qContinuousAxes")]
		public bool ContinuousAxes { get { return Get<bool>("qContinuousAxes"); } set { Set<bool>("qContinuousAxes", value); } }

		[JsonProperty("qIsCyclic")]
		public bool IsCyclic { get { return Get<bool>("qIsCyclic"); } set { Set<bool>("qIsCyclic", value); } }

		[JsonProperty("qDerivedField")]
		public bool DerivedField { get { return Get<bool>("qDerivedField"); } set { Set<bool>("qDerivedField", value); } }

		[JsonProperty("qMeasureInfo")]
		public IEnumerable<NxMeasureInfo> MeasureInfo { get { return Get<IEnumerable<NxMeasureInfo>>("qMeasureInfo"); } set { Set<IEnumerable<NxMeasureInfo>>("qMeasureInfo", value); } }

		[JsonProperty("qAttrExprInfo")]
		public IEnumerable<NxAttrExprInfo> AttrExprInfo { get { return Get<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo"); } set { Set<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo", value); } }

		[JsonProperty("qAttrDimInfo")]
		public IEnumerable<NxAttrDimInfo> AttrDimInfo { get { return Get<IEnumerable<NxAttrDimInfo>>("qAttrDimInfo"); } set { Set<IEnumerable<NxAttrDimInfo>>("qAttrDimInfo", value); } }

		/// <summary>
		/// The message and the IsCalculated flag are stored independently, and neither is derived
		/// from the other here.
		/// </summary>
		[JsonProperty("qCalcCondMsg")]
		public string CalcCondMsg { get { return Get<string>("qCalcCondMsg"); } set { Set<string>("qCalcCondMsg", value); } }

		[JsonProperty("qIsCalculated")]
		public bool IsCalculated { get { return Get<bool>("qIsCalculated"); } set { Set<bool>("qIsCalculated", value); } }

		[JsonProperty("qIsOneAndOnlyOne")]
		public bool IsOneAndOnlyOne { get { return Get<bool>("qIsOneAndOnlyOne"); } set { Set<bool>("qIsOneAndOnlyOne", value); } }

		[JsonProperty("qCardinalities")]
		public NxCardinalities Cardinalities { get { return Get<NxCardinalities>("qCardinalities"); } set { Set<NxCardinalities>("qCardinalities", value); } }

		/// <summary>
		/// This is the same key as in NxDimension and ListObjectDef, so library ids map alike
		/// across them.
		/// </summary>
		[JsonProperty("qLibraryId")]
		public string LibraryId { get { return Get<string>("qLibraryId"); } set { Set<string>("qLibraryId", value); } }

		[JsonProperty("qEffectiveDimensionName")]
		public string EffectiveDimensionName { get { return Get<string>("qEffectiveDimensionName"); } set { Set<string>("qEffectiveDimensionName", value); } }
	}
}
