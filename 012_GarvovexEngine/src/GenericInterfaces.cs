// ReSharper disable once CheckNamespace

using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Every property declared below carries a JsonProperty attribute whose key is the C# name with
	/// a "q" prefix, so Name is read and written as "qName". Renaming a C# property leaves the JSON
	/// unchanged, but editing a key string changes what is sent and accepted.
	/// </summary>
	[ValueClass]
	public interface INxFieldResourceId
	{
		[JsonProperty("qName")]
		string Name { get; set; }
		/// <summary>
		/// This declaration does not reject a null or empty sequence, so any check on the resource
		/// ids falls to the implementing class or its callers.
		/// </summary>
		[JsonProperty("qResourceIds")]
		IEnumerable<NxFieldTableResourceId> ResourceIds { get; set; }
	}

	[ValueClass]
	public interface INxFieldSelectionInfo
	{
		[JsonProperty("qName")]
		string Name { get; set; }
		[JsonProperty("qFieldSelectionMode")]
		NxFieldSelectionMode FieldSelectionMode { get; set; }
	}

	[ValueClass]
	public interface INxFieldTableResourceId
	{
		[JsonProperty("qTable")]
		string Table { get; set; }
		[JsonProperty("qResourceId")]
		string ResourceId { get; set; }
	}

	[ValueClass]
	public interface INxGeoBoundingBox
	{
		/// <summary>
		/// The box is four separate doubles, and nothing here ties Top to Bottom or Left to Right,
		/// so an inverted or zero-size box can still be represented.
		/// </summary>
		[JsonProperty("qTop")]
		double Top { get; set; }
		[JsonProperty("qLeft")]
		double Left { get; set; }
		[JsonProperty("qBottom")]
		double Bottom { get; set; }
		[JsonProperty("qRight")]
		double Right { get; set; }
	}

	[ValueClass]
	public interface INxGeoCoordinate
	{
		[JsonProperty("qLat")]
		double Lat { get; set; }
		[JsonProperty("qLon")]
		double Lon { get; set; }
	}

	[ValueClass]
	public interface INxGetBookmarkOptions
	{
		/// <summary>
		/// INxGetBookmarkOptions and INxGetObjectOptions share the "qTypes" and "qData" keys; each
		/// then adds its own bool switch.
		/// </summary>
		[JsonProperty("qTypes")]
		IEnumerable<string> Types { get; set; }
		[JsonProperty("qData")]
		JsonObject Data { get; set; }
		[JsonProperty("qIncludePatches")]
		bool IncludePatches { get; set; }
	}

	[ValueClass]
	public interface INxGetObjectOptions
	{
		[JsonProperty("qTypes")]
		IEnumerable<string> Types { get; set; }
		[JsonProperty("qIncludeSessionObjects")]
		bool IncludeSessionObjects { get; set; }
		[JsonProperty("qData")]
		JsonObject Data { get; set; }
	}

	// This is the "responsebody" interface to GroupDef "Request"
    [JsonObject]
	[LayoutFor("Garvovex.Engine." + nameof (NxGroupDef))]
	[ValueClass]
	public interface INxGroup : IAbstractStructure
	{
		/// <summary>
		/// The LayoutFor argument joins the namespace text to nameof(NxGroupDef), which gives
		/// "Garvovex.Engine.NxGroupDef". The prefix is needed because nameof returns only the
		/// simple name. Renaming the type updates the string at compile time, but moving it to
		/// another namespace does not.
		/// </summary>
		[JsonProperty("qLabel")]
		string Label { get; set; }
		[JsonProperty("qMembers")]
		IEnumerable<NxGroupMember> Members { get; set; }
	}

	// This is the "request body" interface to a corresponding "Layout"
	[JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof (NxGroup))]
	[ValueClass]
	public interface INxGroupDef : IAbstractStructure
	{
		/// <summary>
		/// Its PropertiesFor names NxGroup, and INxGroup's LayoutFor names NxGroupDef, so the two
		/// point at each other. This side sends member ids under "qMemberIds", while the layout
		/// side returns entries under "qMembers".
		/// </summary>
		[JsonProperty("qClass")]
		NxGroupMemberClass Class { get; set; }
		[JsonProperty("qObjectType")]
		string ObjectType { get; set; }
		[JsonProperty("qGroupType")]
		string GroupType { get; set; }
		[JsonProperty("qLabel")]
		string Label { get; set; }
		[JsonProperty("qIncludeOrphanGroups")]
		bool IncludeOrphanGroups { get; set; }
		[JsonProperty("qMemberIds")]
		IEnumerable<NxGroupObjectId> MemberIds { get; set; }
	}

	[ValueClass]
	public interface INxGroupDerivedDefinition
	{
		[JsonProperty("qName")]
		string Name { get; set; }
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		/// <summary>
		/// Field derived definitions are referenced here by their names only, as plain strings.
		/// </summary>
		[JsonProperty("qFieldDerivedDefinitionNames")]
		IEnumerable<string> FieldDerivedDefinitionNames { get; set; }
	}

    [JsonObject]
	[ValueClass]
	public interface INxGroupHierarchy : IAbstractStructure
	{
		/// <summary>
		/// This declares the same "qLabel" and "qMembers" keys as INxGroup plus "qId", but it
		/// carries no LayoutFor or PropertiesFor attribute.
		/// </summary>
		[JsonProperty("qId")]
		string Id { get; set; }
		[JsonProperty("qLabel")]
		string Label { get; set; }
		[JsonProperty("qMembers")]
		IEnumerable<NxGroupMember> Members { get; set; }
	}

    [JsonObject]
	[ValueClass]
	public interface INxGroupMember : IAbstractStructure
	{
		[JsonProperty("qObjectId")]
		string ObjectId { get; set; }
	}

    [JsonObject]
	[ValueClass]
	public interface INxGroupObjectId : IAbstractStructure
	{
		[JsonProperty("qGroupId")]
		string GroupId { get; set; }
		[JsonProperty("qObjectId")]
		string ObjectId { get; set; }
	}

	[ValueClass]
	public interface INxGroupTail
	{
		/// <summary>
		/// Up and Down are plain ints, and this declaration enforces no range or sign on them.
		/// </summary>
		[JsonProperty("qUp")]
		int Up { get; set; }
		[JsonProperty("qDown")]
		int Down { get; set; }
	}

    [ValueClass]
	public interface INxHighlightRanges
	{
		/// <summary>
		/// The ranges are CharRange values; their ordering and any overlap are not checked here.
		/// </summary>
		[JsonProperty("qRanges")]
		IEnumerable<CharRange> Ranges { get; set; }
	}

	[JsonObject]
	[ValueClass]
	public interface INxInfo : IAbstractStructure
	{
		[JsonProperty("qId")]
		string Id { get; set; }
		[JsonProperty("qType")]
		string Type { get; set; }

        /// <summary>
        /// AsObject has no JsonProperty attribute, and Json.NET serializes properties and fields,
        /// not methods. Both overloads therefore stay out of the JSON and are for code use only.
        /// </summary>
        GenericObject AsObject();

	    /// <summary>
	    /// The constraint allows GenericObject itself or any subclass as T.
	    /// </summary>
	    T AsObject<T>() where T : GenericObject;
	}

	[JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof(NxDimensionInfo))]
	[ValueClass]
	public interface INxInlineDimensionDef : IAbstractStructure
	{
		/// <summary>
		/// PropertiesFor pairs this definition with NxDimensionInfo. Grouping uses the same
		/// NxGrpType as the library dimension and measure types further down.
		/// </summary>
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		[JsonProperty("qFieldDefs")]
		IEnumerable<string> FieldDefs { get; set; }
		[JsonProperty("qFieldLabels")]
		IEnumerable<string> FieldLabels { get; set; }
		/// <summary>
		/// The key is spelled "qSortCriterias", and JSON on either side must use exactly that
		/// spelling for the value to bind.
		/// </summary>
		[JsonProperty("qSortCriterias")]
		IEnumerable<SortCriteria> SortCriterias { get; set; }
		[JsonProperty("qNumberPresentations")]
		IEnumerable<FieldAttributes> NumberPresentations { get; set; }
		[JsonProperty("qReverseSort")]
		bool ReverseSort { get; set; }
		/// <summary>
		/// ActiveField is an int with no bounds check here, so its relation to the number of
		/// FieldDefs is left to the code that sets it.
		/// </summary>
		[JsonProperty("qActiveField")]
		int ActiveField { get; set; }
		[JsonProperty("qLabelExpression")]
		string LabelExpression { get; set; }
		[JsonProperty("qAlias")]
		string Alias { get; set; }
	}

    [JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof (NxMeasureInfo))]
	[ValueClass]
	public interface INxInlineMeasureDef : IAbstractStructure
	{
		/// <summary>
		/// This interface and INxMeasureInfo point at each other. Its PropertiesFor names
		/// NxMeasureInfo, and INxMeasureInfo's LayoutFor names NxInlineMeasureDef.
		/// </summary>
		[JsonProperty("qLabel")]
		string Label { get; set; }
		[JsonProperty("qDescription")]
		string Description { get; set; }
		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		[JsonProperty("qDef")]
		string Def { get; set; }
		[JsonProperty("qNumFormat")]
		FieldAttributes NumFormat { get; set; }
		[JsonProperty("qRelative")]
		bool Relative { get; set; }
		/// <summary>
		/// Relative, BrutalSum and ReverseSort are independent bools, and nothing in this
		/// declaration makes any of them exclusive of the others.
		/// </summary>
		[JsonProperty("qBrutalSum")]
		bool BrutalSum { get; set; }
		[JsonProperty("qAggrFunc")]
		string AggrFunc { get; set; }
		[JsonProperty("qAccumulate")]
		int Accumulate { get; set; }
		[JsonProperty("qReverseSort")]
		bool ReverseSort { get; set; }
		[JsonProperty("qActiveExpression")]
		int ActiveExpression { get; set; }
		[JsonProperty("qExpressions")]
		IEnumerable<string> Expressions { get; set; }
		[JsonProperty("qLabelExpression")]
		string LabelExpression { get; set; }
	}

	[JsonObject]
	[ValueClass]
	public interface INxLayoutErrors : IAbstractStructure
	{
		/// <summary>
		/// ErrorCode is a bare int, and no mapping from code to meaning appears in this document.
		/// </summary>
		[JsonProperty("qErrorCode")]
		int ErrorCode { get; set; }
	}

  [JsonObject]
    [LayoutFor("Garvovex.Engine." + nameof (NxLibraryDimensionDef))]
	[ValueClass]
	public interface INxLibraryDimension : IAbstractStructure
	{
		/// <summary>
		/// INxLibraryDimension and INxLibraryDimensionDef declare the same six keys with the same
		/// types in the same order, and their attributes name each other. Adding a key to one and
		/// not the other breaks that match.
		/// </summary>
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		[JsonProperty("qFieldDefs")]
		IEnumerable<string> FieldDefs { get; set; }
		[JsonProperty("qFieldLabels")]
		IEnumerable<string> FieldLabels { get; set; }
		[JsonProperty("qLabelExpression")]
		string LabelExpression { get; set; }
		[JsonProperty("qAlias")]
		string Alias { get; set; }
		[JsonProperty("qScriptGenerated")]
		bool ScriptGenerated { get; set; }
	}

	[JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof (NxLibraryDimension))]
	[ValueClass]
	public interface INxLibraryDimensionDef : IAbstractStructure
	{
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		[JsonProperty("qFieldDefs")]
		IEnumerable<string> FieldDefs { get; set; }
		[JsonProperty("qFieldLabels")]
		IEnumerable<string> FieldLabels { get; set; }
		[JsonProperty("qLabelExpression")]
		string LabelExpression { get; set; }
		[JsonProperty("qAlias")]
		string Alias { get; set; }
		[JsonProperty("qScriptGenerated")]
		bool ScriptGenerated { get; set; }
	}

  [JsonObject]
    [LayoutFor("Garvovex.Engine." + nameof (NxLibraryMeasureDef))]
	[ValueClass]
	public interface INxLibraryMeasure : IAbstractStructure
	{
		/// <summary>
		/// The library measure pair mirrors the dimension pair: both declare the same eight keys in
		/// the same order, and their LayoutFor and PropertiesFor attributes name each other.
		/// </summary>
		[JsonProperty("qLabel")]
		string Label { get; set; }
		[JsonProperty("qDef")]
		string Def { get; set; }
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		[JsonProperty("qExpressions")]
		IEnumerable<string> Expressions { get; set; }
		[JsonProperty("qActiveExpression")]
		int ActiveExpression { get; set; }
		[JsonProperty("qLabelExpression")]
		string LabelExpression { get; set; }
		[JsonProperty("qNumFormat")]
		FieldAttributes NumFormat { get; set; }
		[JsonProperty("qScriptGenerated")]
		bool ScriptGenerated { get; set; }
	}

  [JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof (NxLibraryMeasure))]
	[ValueClass]
	public interface INxLibraryMeasureDef : IAbstractStructure
	{
		[JsonProperty("qLabel")]
		string Label { get; set; }
		[JsonProperty("qDef")]
		string Def { get; set; }
		[JsonProperty("qGrouping")]
		NxGrpType Grouping { get; set; }
		[JsonProperty("qExpressions")]
		IEnumerable<string> Expressions { get; set; }
		[JsonProperty("qActiveExpression")]
		int ActiveExpression { get; set; }
		[JsonProperty("qLabelExpression")]
		string LabelExpression { get; set; }
		[JsonProperty("qNumFormat")]
		FieldAttributes NumFormat { get; set; }
		[JsonProperty("qScriptGenerated")]
		bool ScriptGenerated { get; set; }
	}

	[ValueClass]
	public interface INxLinkedObjectInfo
	{
		/// <summary>
		/// The root id is a plain string beside the linked object's NxInfo, and no link between the
		/// two is checked here.
		/// </summary>
		[JsonProperty("qRootId")]
		string RootId { get; set; }
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
	}

	[JsonObject]
    [LayoutFor("Garvovex.Engine." + nameof (NxListObjectExpressionDef))]
	[ValueClass]
	public interface INxListObjectExpression : IAbstractStructure
	{
		/// <summary>
		/// The layout side returns the expression together with an NxLayoutErrors value. The
		/// definition side below carries the expression with a library id instead.
		/// </summary>
		[JsonProperty("qExpr")]
		string Expr { get; set; }
		[JsonProperty("qError")]
		NxLayoutErrors Error { get; set; }
	}

	[JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof (NxListObjectExpression))]
	[ValueClass]
	public interface INxListObjectExpressionDef : IAbstractStructure
	{
		[JsonProperty("qExpr")]
		string Expr { get; set; }
		[JsonProperty("qLibraryId")]
		string LibraryId { get; set; }
	}

	[ValueClass]
	public interface INxLocatedExpression
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }
		/// <summary>
		/// Location and ParentPath are plain strings, and no path format is validated here.
		/// </summary>
		[JsonProperty("qLocation")]
		string Location { get; set; }
		[JsonProperty("qExpression")]
		string Expression { get; set; }
		[JsonProperty("qParentPath")]
		string ParentPath { get; set; }
	}

	[ValueClass]
	public interface INxMatchingFieldInfo
	{
		[JsonProperty("qName")]
		string Name { get; set; }
		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }
	}

	[JsonObject]
	[ValueClass]
	public interface INxMeasure : IAbstractStructure
	{
		/// <summary>
		/// A measure can carry both a LibraryId and an inline Def, and nothing here makes the two
		/// exclusive.
		/// </summary>
		[JsonProperty("qLibraryId")]
		string LibraryId { get; set; }
		[JsonProperty("qDef")]
		NxInlineMeasureDef Def { get; set; }
		[JsonProperty("qSortBy")]
		SortCriteria SortBy { get; set; }
		[JsonProperty("qAttributeExpressions")]
		IEnumerable<NxAttrExprDef> AttributeExpressions { get; set; }
        [JsonProperty("qAttributeDimensions")]
		IEnumerable<NxAttrDimDef> AttributeDimensions { get; set; }
        /// <summary>
        /// CalcCond ("qCalcCond", a ValueExpr) and CalcCondition ("qCalcCondition", an NxCalcCond)
        /// are separate keys of different types, and both can be set at once.
        /// </summary>
        [JsonProperty("qCalcCond")]
		ValueExpr CalcCond { get; set; }
		[JsonProperty("qCalcCondition")]
		NxCalcCond CalcCondition { get; set; }
        [JsonProperty("qTrendLines")]
		IEnumerable<NxTrendlineDef> TrendLines { get; set; }
		/// <summary>
		/// MiniChartDef uses the NxMiniChartDef type, whose interface pairs with INxMiniChart
		/// further down through PropertiesFor and LayoutFor.
		/// </summary>
		[JsonProperty("qMiniChartDef")]
		NxMiniChartDef MiniChartDef { get; set; }

	}

	[JsonObject]
    [LayoutFor("Garvovex.Engine." + nameof (NxInlineMeasureDef))]
	[ValueClass]
	public interface INxMeasureInfo : IAbstractStructure
	{
		[JsonProperty("qFallbackTitle")]
		string FallbackTitle { get; set; }
		[JsonProperty("qApprMaxGlyphCount")]
		int ApprMaxGlyphCount { get; set; }
		[JsonProperty("qCardinal")]
		int Cardinal { get; set; }
		[JsonProperty("qSortIndicator")]
		NxSortIndicatorType SortIndicator { get; set; }
		[JsonProperty("qNumFormat")]
		FieldAttributes NumFormat { get; set; }
		/// <summary>
		/// Min and Max are independent doubles, and nothing here requires Min to be at most Max.
		/// </summary>
		[JsonProperty("qMin")]
		double Min { get; set; }
		[JsonProperty("qMax")]
		double Max { get; set; }
		[JsonProperty("qError")]
		NxValidationError Error { get; set; }
		[JsonProperty("qReverseSort")]
		bool ReverseSort { get; set; }
		[JsonProperty("qIsAutoFormat")]
		bool IsAutoFormat { get; set; }
		[JsonProperty("qAttrExprInfo")]
		IEnumerable<NxAttrExprInfo> AttrExprInfo { get; set; }
        [JsonProperty("qAttrDimInfo")]
		IEnumerable<NxAttrDimInfo> AttrDimInfo { get; set; }
		[JsonProperty("qCalcCondMsg")]
		string CalcCondMsg { get; set; }
		[JsonProperty("qLibraryId")]
		string LibraryId { get; set; }
		[JsonProperty("qTrendLines")]
		IEnumerable<NxTrendline> TrendLines { get; set; }
		[JsonProperty("qMiniChart")]
		NxMiniChart MiniChart { get; set; }
	}

  // This is the "responsebody" interface to MetaDef "Request"
    [JsonObject]
    [LayoutFor("Garvovex.Engine." + nameof (NxMetaDef))]
	[ValueClass]
	public interface INxMeta : IAbstractStructure
	{
		/// <summary>
		/// The layout side for NxMetaDef carries a single key, "qName".
		/// </summary>
		[JsonProperty("qName")]
		string Name { get; set; }
	}

  [JsonObject]
    [LayoutFor("Garvovex.Engine." + nameof (NxMiniChartDef))]
	[ValueClass]
	public interface INxMiniChart : IAbstractStructure
	{
		/// <summary>
		/// The four axis bounds are independent doubles; neither YMin ≤ YMax nor XMin ≤ XMax is
		/// enforced.
		/// </summary>
		[JsonProperty("qYMin")]
		double YMin { get; set; }
		[JsonProperty("qYMax")]
		double YMax { get; set; }

		[JsonProperty("qXMin")]
		double XMin { get; set; }

		[JsonProperty("qXMax")]
		double XMax { get; set; }

		[JsonProperty("qAttrExprInfo")]
		IEnumerable<NxAttrExprInfo> AttrExprInfo { get; set; }

		/// <summary>
		/// Error is an NxValidationError, the same type used by INxMeasureInfo and
		/// INxMiniChartData.
		/// </summary>
		[JsonProperty("qError")]
		NxValidationError Error { get; set; }
    }

    [ValueClass]
	public interface INxMiniChartCell
	{
		[JsonProperty("qText")]
		string Text { get; set; }
		[JsonProperty("qNum")]
		double Num { get; set; }
		[JsonProperty("qElemNumber")]
		int ElemNumber { get; set; }
		/// <summary>
		/// AttrExps uses NxAttributeExpressionValues, the same type that INxPivotDimensionCell uses
		/// for its "qAttrExps" key.
		/// </summary>
		[JsonProperty("qAttrExps")]
		NxAttributeExpressionValues AttrExps { get; set; }
	}

	[ValueClass]
	public interface INxMiniChartData
	{
		/// <summary>
		/// Matrix is a sequence of NxMiniChartRows values, with Min, Max and Error alongside it.
		/// </summary>
		[JsonProperty("qMatrix")]
		IEnumerable<NxMiniChartRows> Matrix { get; set; }
		[JsonProperty("qMin")]
		double Min { get; set; }
		[JsonProperty("qMax")]
		double Max { get; set; }
		[JsonProperty("qError")]
		NxValidationError Error { get; set; }
	}

	[JsonObject]
    [PropertiesFor("Garvovex.Engine." + nameof (NxMiniChart))]
	[ValueClass]
	public interface INxMiniChartDef : IAbstractStructure
	{
		[JsonProperty("qDef")]
		string Def { get; set; }

		[JsonProperty("qLibraryId")]
		string LibraryId { get; set; }
		[JsonProperty("qSortBy")]
		SortCriteria SortBy { get; set; }
		[JsonProperty("qOtherTotalSpec")]
		OtherTotalSpecProp OtherTotalSpec { get; set; }
		/// <summary>
		/// MaxNumberPoints is an int, so zero or a negative value is not rejected by this
		/// declaration.
		/// </summary>
		[JsonProperty("qMaxNumberPoints")]
		int MaxNumberPoints { get; set; }
		[JsonProperty("qAttributeExpressions")]
		IEnumerable<NxAttrExprDef> AttributeExpressions { get; set; }

		[JsonProperty("qNullSuppression")]
		bool NullSuppression { get; set; }
	}

	[ValueClass]
	public interface INxMultiRangeSelectInfo
	{
		[JsonProperty("qRanges")]
		IEnumerable<NxRangeSelectInfo> Ranges { get; set; }
		/// <summary>
		/// Ranges and ColumnsToSelect are separate sequences, and nothing here checks one against
		/// the other.
		/// </summary>
		[JsonProperty("qColumnsToSelect")]
		IEnumerable<int> ColumnsToSelect { get; set; }
	}

	[ValueClass]
	public interface INxNotification
	{
		[JsonProperty("qObjectId")]
		string ObjectId { get; set; }
		[JsonProperty("qQixType")]
		string QixType { get; set; }
		/// <summary>
		/// Buf is declared as a sequence of char rather than a string, so serialization treats it
		/// as a collection, not as text.
		/// </summary>
		[JsonProperty("qBuf")]
		IEnumerable<char> Buf { get; set; }
		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }
		/// <summary>
		/// Actions is a ulong, so it can hold values above long.MaxValue; for example, 2^63 =
		/// 9223372036854775808 fits here but not in a long.
		/// </summary>
		[JsonProperty("qActions")]
		ulong Actions { get; set; }
	}

	[ValueClass]
	public interface INxPage
	{
		/// <summary>
		/// All four page values are ints, and no sign or bound check is made on them here.
		/// </summary>
		[JsonProperty("qLeft")]
		int Left { get; set; }
		[JsonProperty("qTop")]
		int Top { get; set; }
		[JsonProperty("qWidth")]
		int Width { get; set; }
		[JsonProperty("qHeight")]
		int Height { get; set; }
	}

	[ValueClass]
	public interface INxPageTreeLevel
	{
		[JsonProperty("qLeft")]
		int Left { get; set; }
		[JsonProperty("qDepth")]
		int Depth { get; set; }
	}

	[ValueClass]
	public interface INxPageTreeNode
	{
		/// <summary>
		/// Area is a Rect, and AllValues is a separate bool beside it.
		/// </summary>
		[JsonProperty("qArea")]
		Rect Area { get; set; }
		[JsonProperty("qAllValues")]
		bool AllValues { get; set; }
	}

    [JsonObject]
	[ValueClass]
	public interface INxPatch : IAbstractStructure
	{
		/// <summary>
		/// A patch holds an operation, a path and a value. Value is typed as a string, so a value
		/// that is not text must be turned into text before it is set.
		/// </summary>
		[JsonProperty("qOp")]
		NxPatchOperationType Op { get; set; }
		[JsonProperty("qPath")]
		string Path { get; set; }
		[JsonProperty("qValue")]
		string Value { get; set; }
	}

	[ValueClass]
	public interface INxPatches
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
		[JsonProperty("qPatches")]
		IEnumerable<NxPatch> Patches { get; set; }
		/// <summary>
		/// Children holds further NxPatches values, so patches form a tree of any depth, and each
		/// node carries its own Info and Patches list.
		/// </summary>
		[JsonProperty("qChildren")]
		IEnumerable<NxPatches> Children { get; set; }
	}

	[ValueClass]
	public interface INxPivotDimensionCell
	{
		[JsonProperty("qText")]
		string Text { get; set; }
		[JsonProperty("qElemNo")]
		int ElemNo { get; set; }
		[JsonProperty("qValue")]
		double Value { get; set; }
		[JsonProperty("qCanExpand")]
		bool CanExpand { get; set; }
		[JsonProperty("qCanCollapse")]
		bool CanCollapse { get; set; }
		[JsonProperty("qType")]
		NxDimCellType Type { get; set; }
		[JsonProperty("qUp")]
		int Up { get; set; }
		[JsonProperty("qDown")]
		int Down { get; set; }
		/// <summary>
		/// SubNodes holds more NxPivotDimensionCell values, so cells nest into a tree, and every
		/// level has its own Up, Down, CanExpand and CanCollapse values.
		/// </summary>
		[JsonProperty("qSubNodes")]
		IEnumerable<NxPivotDimensionCell> SubNodes { get; set; }
		[JsonProperty("qAttrExps")]
		NxAttributeExpressionValues AttrExps { get; set; }
		[JsonProperty("qAttrDims")]
		NxAttributeDimValues AttrDims { get; set; }
	}
}
