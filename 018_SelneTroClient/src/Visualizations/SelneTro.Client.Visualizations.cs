using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations {

	/// <summary>
	/// Pairs this properties shape with the HyperCubeDimension layout type. Each properties
	/// interface names its layout counterpart here, and each layout interface names its properties
	/// counterpart through LayoutFor. If a type is renamed, the string must be updated by hand,
	/// because the compiler does not check it.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.HyperCubeDimension")]
	public interface IHyperCubeDimensionDef: INxDimension {

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDef")]
		HyperCubeDimensionqDef Def { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qAttributeDimensions")]
		IEnumerable<HyperCubeAttrDimDef> AttributeDimensions { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qAttributeExpressions")]
		IEnumerable<HyperCubeAttrExprDef> AttributeExpressions { get; set; }

	}

	/// <summary>
	/// This is the layout side of HyperCubeDimensionqDef. It carries the same JSON names as the
	/// properties side, so one payload can be read as either shape. OthersLabel differs in type
	/// between the two sides.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.HyperCubeDimensionqDef")]
	public interface IHyperCubeDimensionq : INxDimensionInfo {

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoSort")]
		bool AutoSort { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cId")]
		string CId { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("othersLabel")]
		string OthersLabel { get; set; }

	}

	/// <summary>
	/// This is the properties side of the inline dimension definition. Here othersLabel is a
	/// StringExpressionContainer, while the layout side reads it as a plain string. Code that
	/// copies a layout into properties must convert this field rather than assign it directly.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.HyperCubeDimensionq")]
	public interface IHyperCubeDimensionqDef: INxInlineDimensionDef {

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoSort")]
		bool AutoSort { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cId")]
		string CId { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeDimensionqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("othersLabel")]
		StringExpressionContainer OthersLabel { get; set; }

	}

	/// <summary>
	/// Pairs the measure properties shape with the HyperCubeMeasure layout type. The qDef,
	/// qAttributeDimensions and qAttributeExpressions names must match the engine's wire format
	/// exactly, or the values are silently dropped on read and write.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.HyperCubeMeasure")]
	public interface IHyperCubeMeasureDef: INxMeasure {

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDef")]
		HyperCubeMeasureqDef Def { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qAttributeDimensions")]
		IEnumerable<HyperCubeAttrDimDef> AttributeDimensions { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qAttributeExpressions")]
		IEnumerable<HyperCubeAttrExprDef> AttributeExpressions { get; set; }

	}

	/// <summary>
	/// This is the layout side of HyperCubeMeasureqDef. Its fields and JSON names are the same as
	/// the properties side, so every change has to be made on both sides together.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.HyperCubeMeasureqDef")]
	public interface IHyperCubeMeasureq : INxMeasureInfo {

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoSort")]
		bool AutoSort { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cId")]
		string CId { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("numFormatFromTemplate")]
		bool NumFormatFromTemplate { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("isCustomFormatted")]
		bool IsCustomFormatted { get; set; }

	}

	/// <summary>
	/// This is the properties side of the inline measure definition. Keep autoSort, cId,
	/// numFormatFromTemplate and isCustomFormatted in step with IHyperCubeMeasureq. Any field added
	/// to only one side will not round-trip between properties and layout.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.HyperCubeMeasureq")]
	public interface IHyperCubeMeasureqDef: INxInlineMeasureDef {

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoSort")]
		bool AutoSort { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cId")]
		string CId { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("numFormatFromTemplate")]
		bool NumFormatFromTemplate { get; set; }

		/// <summary>
		/// see <seealso cref="HyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("isCustomFormatted")]
		bool IsCustomFormatted { get; set; }

	}

	/// <summary>The kpi.</summary>
	public interface IKpi: IVisualizationBase {

		/// <summary>
		/// These are the typed KPI properties. They stand beside the base members, which the new
		/// GetPropertiesAsync and Layout hide with KPI-specific return types.
		/// </summary>
		KpiProperties Properties { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		HyperCubePager HyperCubePager { get; }

		/// <summary>
		/// Hides the base GetPropertiesAsync so callers get KpiProperties without a cast. When the
		/// object is used through the base interface, the base method is called instead.
		/// </summary>
		new Task<KpiProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base GetLayoutAsync so the result is typed as KpiLayout. A call made through
		/// IVisualizationBase still returns the base type.
		/// </summary>
		new Task<KpiLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new KpiLayout Layout { get; }

	}

	/// <summary>
	/// Redeclares Def under the same "qDef" JSON name with the KPI-specific type. This hides
	/// IHyperCubeMeasureDef.Def, so which member is reached depends on the static type used to
	/// access it.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasure")]
	public interface IKpiHyperCubeMeasureDef: IHyperCubeMeasureDef {

		/// <summary>
		/// see <seealso cref="KpiHyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDef")]
		KpiHyperCubeMeasureqDef Def { get; set; }

	}

	/// <summary>
	/// The KPI measure layout adds conditionalColoring and measureAxis on top of the common measure
	/// fields. It must stay field-for-field aligned with IKpiHyperCubeMeasureqDef.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasureqDef")]
	public interface IKpiHyperCubeMeasureq: IHyperCubeMeasureq {

		/// <summary>
		/// see <seealso cref="KpiHyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("conditionalColoring")]
		KpiConditionalColoring ConditionalColoring { get; set; }

		/// <summary>
		/// see <seealso cref="KpiHyperCubeMeasureqDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("measureAxis")]
		KpiRangeLimits MeasureAxis { get; set; }

	}

	/// <summary>
	/// The KPI layout repeats every KPI property except qHyperCubeDef. In its place it exposes the
	/// evaluated qHyperCube, typed for KPI measures.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.KpiProperties")]
	public interface IKpiLayout: IVisualizationBaseLayout {

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("showMeasureTitle")]
		bool ShowMeasureTitle { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("textAlign")]
		KpiPropertiesTextAlign TextAlign { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("fontSize")]
		KpiPropertiesFontSize FontSize { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("useLink")]
		bool UseLink { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("sheetLink")]
		string SheetLink { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("openUrlInNewTab")]
		bool OpenUrlInNewTab { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		KpiColorSettings Color { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCube")]
		KpiVisualizationHyperCube HyperCube { get; set; }

	}

	/// <summary>
	/// The KPI properties carry the definition, qHyperCubeDef, while the layout carries the
	/// evaluated qHyperCube. The remaining fields appear on both sides and must keep identical JSON
	/// names.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.KpiLayout")]
	public interface IKpiProperties: IVisualizationBaseProperties {

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		KpiVisualizationHyperCubeDef HyperCubeDef { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("showMeasureTitle")]
		bool ShowMeasureTitle { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("textAlign")]
		KpiPropertiesTextAlign TextAlign { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("fontSize")]
		KpiPropertiesFontSize FontSize { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("useLink")]
		bool UseLink { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("sheetLink")]
		string SheetLink { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("openUrlInNewTab")]
		bool OpenUrlInNewTab { get; set; }

		/// <summary>
		/// see <seealso cref="KpiProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		KpiColorSettings Color { get; set; }

	}

	/// <summary>
	/// Narrows qMeasureInfo to KPI measure layouts, so conditionalColoring and measureAxis can be
	/// read from the engine result.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.KpiVisualizationHyperCubeDef")]
	public interface IKpiVisualizationHyperCube: IVisualizationHyperCube {

		/// <summary>
		/// see <seealso cref="KpiVisualizationHyperCubeDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qMeasureInfo")]
		IEnumerable<KpiHyperCubeMeasureq> MeasureInfo { get; set; }

	}

	/// <summary>
	/// Narrows qMeasures to KPI measure definitions, so the KPI-only measure fields are sent when
	/// properties are set.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.KpiVisualizationHyperCube")]
	public interface IKpiVisualizationHyperCubeDef: IVisualizationHyperCubeDef {

		/// <summary>
		/// see <seealso cref="KpiVisualizationHyperCubeDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qMeasures")]
		IEnumerable<KpiHyperCubeMeasureDef> Measures { get; set; }

	}

	/// <summary>The linechart.</summary>
	public interface ILinechart: IVisualizationBase {

		/// <summary>
		/// These are the typed line-chart properties, paired with the hiding members below.
		/// </summary>
		LinechartProperties Properties { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		HyperCubePager HyperCubePager { get; }

		/// <summary>
		/// Hides the base method so the result is typed as LinechartProperties.
		/// </summary>
		new Task<LinechartProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base method so the result is typed as LinechartLayout.
		/// </summary>
		new Task<LinechartLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new LinechartLayout Layout { get; }

	}

	/// <summary>
	/// The line-chart layout mirrors ILinechartProperties, but replaces qHyperCubeDef with the
	/// evaluated qHyperCube. scrollStartPos is a float, not an index.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.LinechartProperties")]
	public interface ILinechartLayout: IVisualizationBaseLayout {

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refLine")]
		ReferenceLinesContainer RefLine { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("lineType")]
		LinechartPropertiesLineType LineType { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("stackedArea")]
		bool StackedArea { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("separateStacking")]
		bool SeparateStacking { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("preferContinuousAxis")]
		bool PreferContinuousAxis { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("scrollStartPos")]
		float ScrollStartPos { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("nullMode")]
		NullMode NullMode { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dataPoint")]
		LinechartDataPoint DataPoint { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("gridLine")]
		GridLines GridLine { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		ColorMode Color { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legend")]
		Legend Legend { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dimensionAxis")]
		DimensionAxis DimensionAxis { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("measureAxis")]
		LinechartMeasureAxis MeasureAxis { get; set; }

		/// <summary>
		/// see <seealso cref="LinechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCube")]
		VisualizationHyperCube HyperCube { get; set; }

	}

	/// <summary>The listbox.</summary>
	public interface IListbox: IVisualizationBase {

		/// <summary>
		/// These are the typed list-box properties. A list box pages through a list object, not a
		/// hypercube, so it exposes ListObjectPager.
		/// </summary>
		ListboxProperties Properties { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		ListObjectPager ListObjectPager { get; }

		/// <summary>
		/// Hides the base method so the result is typed as ListboxProperties.
		/// </summary>
		new Task<ListboxProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base method so the result is typed as ListboxLayout.
		/// </summary>
		new Task<ListboxLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new ListboxLayout Layout { get; }

	}

	/// <summary>
	/// The list-box layout exposes only the evaluated qListObject. Everything else comes from the
	/// base layout.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.ListboxProperties")]
	public interface IListboxLayout: IVisualizationBaseLayout {

		/// <summary>
		/// see <seealso cref="ListboxProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qListObject")]
		ListboxListObject ListObject { get; set; }

	}

	/// <summary>
	/// The layout side of the list-box list object. Its dimension info is narrowed to the list-box
	/// type.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.ListboxListObjectDef")]
	public interface IListboxListObject: IListObject {

		/// <summary>
		/// Hides the inherited DimensionInfo while keeping the same "qDimensionInfo" JSON name.
		/// This lets autoSort and cId be read through the typed member.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDimensionInfo")]
		new ListboxListObjectDimension DimensionInfo { get; set; }

	}

	/// <summary>
	/// The properties side of the list-box list object. Its qDef is narrowed to the list-box
	/// dimension definition.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.ListboxListObject")]
	public interface IListboxListObjectDef: IListObjectDef {

		/// <summary>
		/// Hides the inherited Def under the same "qDef" JSON name, so the list-box dimension
		/// fields are written.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qDef")]
		new ListboxListObjectDimensionDef Def { get; set; }

	}

	/// <summary>
	/// The layout of the list-box dimension. It has autoSort and cId but no othersLabel, unlike the
	/// hypercube dimension.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.ListboxListObjectDimensionDef")]
	public interface IListboxListObjectDimension: INxDimensionInfo {

		/// <summary>
		/// see <seealso cref="ListboxListObjectDimensionDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoSort")]
		bool AutoSort { get; set; }

		/// <summary>
		/// see <seealso cref="ListboxListObjectDimensionDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cId")]
		string CId { get; set; }

	}

	/// <summary>
	/// The properties side of the list-box dimension. It must keep the same two fields as
	/// IListboxListObjectDimension.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.ListboxListObjectDimension")]
	public interface IListboxListObjectDimensionDef: INxInlineDimensionDef {

		/// <summary>
		/// see <seealso cref="ListboxListObjectDimensionDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoSort")]
		bool AutoSort { get; set; }

		/// <summary>
		/// see <seealso cref="ListboxListObjectDimensionDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("cId")]
		string CId { get; set; }

	}

	/// <summary>
	/// The list-box properties hold a single list object definition, under "qListObjectDef".
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.ListboxLayout")]
	public interface IListboxProperties: IVisualizationBaseProperties {

		/// <summary>
		/// see <seealso cref="ListboxProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qListObjectDef")]
		ListboxListObjectDef ListObjectDef { get; set; }

	}

	/// <summary>The map.</summary>
	public interface IMap: IVisualizationBase {

		/// <summary>
		/// These are the typed map properties. Unlike the other charts, a map exposes no pager,
		/// because its data sits in layers.
		/// </summary>
		MapProperties Properties { get; set; }

		/// <summary>
		/// Hides the base method so the result is typed as MapProperties.
		/// </summary>
		new Task<MapProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base method so the result is typed as MapLayout.
		/// </summary>
		new Task<MapLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new MapLayout Layout { get; }

	}

	/// <summary>
	/// The map layout mirrors IMapProperties field-for-field, with no hypercube member. calcCond is
	/// a plain string on both sides.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.MapProperties")]
	public interface IMapLayout: IVisualizationBaseLayout {

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("layers")]
		IEnumerable<Layer> Layers { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("background")]
		MapBackground Background { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		ColorMode Color { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legend")]
		Legend Legend { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("navigation")]
		bool Navigation { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoZoomOnSelection")]
		bool AutoZoomOnSelection { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("calcCond")]
		string CalcCond { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("customErrorMessage")]
		CustomErrorMessage CustomErrorMessage { get; set; }

	}

	/// <summary>
	/// The map properties. Layers, background, colour, legend, navigation and the calculation
	/// condition all round-trip unchanged to the layout.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.MapLayout")]
	public interface IMapProperties: IVisualizationBaseProperties {

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("layers")]
		IEnumerable<Layer> Layers { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("background")]
		MapBackground Background { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		ColorMode Color { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legend")]
		Legend Legend { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("navigation")]
		bool Navigation { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("autoZoomOnSelection")]
		bool AutoZoomOnSelection { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("calcCond")]
		string CalcCond { get; set; }

		/// <summary>
		/// see <seealso cref="MapProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("customErrorMessage")]
		CustomErrorMessage CustomErrorMessage { get; set; }

	}

	/// <summary>The piechart.</summary>
	public interface IPiechart: IVisualizationBase {

		/// <summary>
		/// These are the typed pie-chart properties, paired with the hiding members below.
		/// </summary>
		PiechartProperties Properties { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		HyperCubePager HyperCubePager { get; }

		/// <summary>
		/// Hides the base method so the result is typed as PiechartProperties.
		/// </summary>
		new Task<PiechartProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base method so the result is typed as PiechartLayout.
		/// </summary>
		new Task<PiechartLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new PiechartLayout Layout { get; }

	}

	/// <summary>
	/// The pie-chart layout mirrors IPiechartProperties, but replaces qHyperCubeDef with the
	/// evaluated qHyperCube.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.PiechartProperties")]
	public interface IPiechartLayout: IVisualizationBaseLayout {

		/// <summary>
		/// see <seealso cref="PiechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("donut")]
		PiechartDonut Donut { get; set; }

		/// <summary>
		/// see <seealso cref="PiechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dimensionTitle")]
		bool DimensionTitle { get; set; }

		/// <summary>
		/// see <seealso cref="PiechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dataPoint")]
		PiechartDataPoint DataPoint { get; set; }

		/// <summary>
		/// see <seealso cref="PiechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		ColorMode Color { get; set; }

		/// <summary>
		/// see <seealso cref="PiechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legend")]
		Legend Legend { get; set; }

		/// <summary>
		/// see <seealso cref="PiechartProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCube")]
		VisualizationHyperCube HyperCube { get; set; }

	}

	/// <summary>
	/// Adds columnWidths to the pivot hypercube layout, as integers, one entry per column.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.PivotTableHyperCubeDef")]
	public interface IPivotTableHyperCube: IVisualizationHyperCube {

		/// <summary>
		/// see <seealso cref="PivotTableHyperCubeDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("columnWidths")]
		IEnumerable<int> ColumnWidths { get; set; }

	}

	/// <summary>
	/// The properties side carries the same columnWidths list under the same JSON name.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.PivotTableHyperCube")]
	public interface IPivotTableHyperCubeDef: IVisualizationHyperCubeDef {

		/// <summary>
		/// see <seealso cref="PivotTableHyperCubeDef">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("columnWidths")]
		IEnumerable<int> ColumnWidths { get; set; }

	}

	/// <summary>The pivottable.</summary>
	public interface IPivottable: IVisualizationBase {

		/// <summary>
		/// These are the typed pivot-table properties, paired with the hiding members below.
		/// </summary>
		PivottableProperties Properties { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		HyperCubePager HyperCubePager { get; }

		/// <summary>
		/// Hides the base method so the result is typed as PivottableProperties.
		/// </summary>
		new Task<PivottableProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base method so the result is typed as PivottableLayout.
		/// </summary>
		new Task<PivottableLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new PivottableLayout Layout { get; }

	}

	/// <summary>
	/// The pivot-table layout uses the general VisualizationHyperCube, not IPivotTableHyperCube.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.PivottableProperties")]
	public interface IPivottableLayout: IVisualizationBaseLayout {

		/// <summary>
		/// see <seealso cref="PivottableProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCube")]
		VisualizationHyperCube HyperCube { get; set; }

	}

	/// <summary>
	/// The pivot-table properties use the general VisualizationHyperCubeDef, so columnWidths is not
	/// reachable through this interface.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.PivottableLayout")]
	public interface IPivottableProperties: IVisualizationBaseProperties {

		/// <summary>
		/// see <seealso cref="PivottableProperties">JSON-RPC API Spec</seealso>
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		VisualizationHyperCubeDef HyperCubeDef { get; set; }

	}

	/// <summary>
	/// Describes how a dimension is represented. Its fields are read and written by their JSON
	/// names, "type" and "urlLabel".
	/// </summary>
	public interface IRepresentationDimension : IAbstractStructure {

		[Newtonsoft.Json.JsonProperty("type")]
		RepresentationDimensionType Type { get; set; }

		[Newtonsoft.Json.JsonProperty("urlLabel")]
		string UrlLabel { get; set; }

	}

	/// <summary>The scatterplot.</summary>
	public interface IScatterplot: IVisualizationBase {

		/// <summary>
		/// These are the typed scatter-plot properties, paired with the hiding members below.
		/// </summary>
		ScatterplotProperties Properties { get; set; }

		/// <summary>
		/// Auto-generated property that helps to discover properties inherited from Supertype(s).
		/// </summary>
		HyperCubePager HyperCubePager { get; }

		/// <summary>
		/// Hides the base method so the result is typed as ScatterplotProperties.
		/// </summary>
		new Task<ScatterplotProperties> GetPropertiesAsync();

		/// <summary>
		/// Hides the base method so the result is typed as ScatterplotLayout.
		/// </summary>
		new Task<ScatterplotLayout> GetLayoutAsync();

		/// <summary>Last available layout for this object.</summary>
		new ScatterplotLayout Layout { get; }

	}

}
