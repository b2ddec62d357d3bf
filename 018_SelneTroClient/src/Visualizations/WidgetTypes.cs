/*
 * Defines typed layout and hypercube classes for several chart kinds, each a thin view over a
 * keyed store inherited from its base class. Every property reads with the inherited Get<T> and
 * writes with Set under one string key, and that same string is the property's JsonProperty name,
 * so the stored entry and the serialized field share a name. Constructors write starting values
 * into the store through Set; every constructor except WidgetLayout's seeds each property its
 * class declares. Each class carries a LayoutFor attribute that names a properties or definition
 * type by its full dotted name as a string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{ 
    /// <summary>
    /// WidgetLayout pairs a template id and five string slots with a hypercube; the strings are
    /// plain string values and the constructor gives them no starting value.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.WidgetProperties")]
    public class WidgetLayout : VisualizationBaseLayout, IWidgetLayout
    {
        /// <summary>
        /// The key "templateId" appears three times, in the attribute, the getter and the setter.
        /// The compiler checks none of these strings, so renaming one without the others makes the
        /// JSON name and the stored key diverge.
        /// </summary>
        [JsonProperty("templateId")]
        public string TemplateId
        {
            get { return this.Get<string>("templateId"); }
            set { this.Set("templateId", value); }
        }
        /// <summary>
        /// Property1 through Property5 follow the same pattern, each under its own lowercase key
        /// from "property1" to "property5".
        /// </summary>
        [JsonProperty("property1")]
        public string Property1
        {
            get { return this.Get<string>("property1"); }
            set { this.Set("property1", value); }
        }
        [JsonProperty("property2")]
        public string Property2
        {
            get { return this.Get<string>("property2"); }
            set { this.Set("property2", value); }
        }
        [JsonProperty("property3")]
        public string Property3
        {
            get { return this.Get<string>("property3"); }
            set { this.Set("property3", value); }
        }
        [JsonProperty("property4")]
        public string Property4
        {
            get { return this.Get<string>("property4"); }
            set { this.Set("property4", value); }
        }
        [JsonProperty("property5")]
        public string Property5
        {
            get { return this.Get<string>("property5"); }
            set { this.Set("property5", value); }
        }
        /// <summary>
        /// The hypercube is stored under "qHyperCube", which keeps the leading q in the key while
        /// the C# property name drops it.
        /// </summary>
        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube HyperCube
        {
            get { return this.Get<VisualizationHyperCube>("qHyperCube"); }
            set { this.Set("qHyperCube", value); }
        }

        /// <summary>
        /// Only the hypercube gets a starting value here. The six string properties hold whatever
        /// Get&lt;string&gt; yields for a key that Set has never written, until a caller sets them.
        /// </summary>
        public WidgetLayout()
        {
            this.Set("qHyperCube", new VisualizationHyperCube() );
        } 
    }
    
    /// <summary>
    /// BarchartLayout gathers axis, grid, legend, color, grouping and data-point settings. It uses
    /// unqualified type names, which the compiler resolves from this namespace or the imported
    /// Components namespace rather than to the Picasso types used by the distribution plot and
    /// histogram layouts.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.BarchartProperties")]
    public class BarchartLayout : VisualizationBaseLayout, IBarchartLayout
    {
        [JsonProperty("refLine")]
        public ReferenceLinesContainer RefLine
        {
            get { return this.Get<ReferenceLinesContainer>("refLine"); }
            set { this.Set("refLine", value); }
        }
        [JsonProperty("barGrouping")]
        public BarGrouping BarGrouping
        {
            get { return this.Get<BarGrouping>("barGrouping"); }
            set { this.Set("barGrouping", value); }
        }
        [JsonProperty("orientation")]
        public Orientation Orientation
        {
            get { return this.Get<Orientation>("orientation"); }
            set { this.Set("orientation", value); }
        }
        /// <summary>
        /// ScrollStartPos is a float; the constructor seeds it with the float literal 0f, so the
        /// seeded value has the same type that the getter asks for.
        /// </summary>
        [JsonProperty("scrollStartPos")]
        public float ScrollStartPos
        {
            get { return this.Get<float>("scrollStartPos"); }
            set { this.Set("scrollStartPos", value); }
        }
        [JsonProperty("gridLine")]
        public GridLines GridLine
        {
            get { return this.Get<GridLines>("gridLine"); }
            set { this.Set("gridLine", value); }
        }
        [JsonProperty("dataPoint")]
        public BarchartDataPoint DataPoint
        {
            get { return this.Get<BarchartDataPoint>("dataPoint"); }
            set { this.Set("dataPoint", value); }
        }
        [JsonProperty("color")]
        public ColorMode Color
        {
            get { return this.Get<ColorMode>("color"); }
            set { this.Set("color", value); }
        }
        [JsonProperty("legend")]
        public Legend Legend
        {
            get { return this.Get<Legend>("legend"); }
            set { this.Set("legend", value); }
        }
        [JsonProperty("dimensionAxis")]
        public DimensionAxis DimensionAxis
        {
            get { return this.Get<DimensionAxis>("dimensionAxis"); }
            set { this.Set("dimensionAxis", value); }
        }
        [JsonProperty("measureAxis")]
        public MeasureAxis MeasureAxis
        {
            get { return this.Get<MeasureAxis>("measureAxis"); }
            set { this.Set("measureAxis", value); }
        }
        [JsonProperty("preferContinuousAxis")]
        public bool PreferContinuousAxis
        {
            get { return this.Get<bool>("preferContinuousAxis"); }
            set { this.Set("preferContinuousAxis", value); }
        }
        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube HyperCube
        {
            get { return this.Get<VisualizationHyperCube>("qHyperCube"); }
            set { this.Set("qHyperCube", value); }
        }

        /// <summary>
        /// Seeds all twelve keys. Each object-valued setting gets a fresh instance, so no two
        /// layouts share one. Orientation starts Vertical, the scroll position starts at zero and
        /// PreferContinuousAxis starts true.
        /// </summary>
        public BarchartLayout()
        {
            this.Set("refLine", new ReferenceLinesContainer());
            this.Set("barGrouping", new BarGrouping());
            this.Set("orientation", Orientation.Vertical);
            this.Set("scrollStartPos", 0f);
            this.Set("gridLine", new GridLines());
            this.Set("dataPoint", new BarchartDataPoint());
            this.Set("color", new ColorMode());
            this.Set("legend", new Legend());
            this.Set("dimensionAxis", new DimensionAxis());
            this.Set("measureAxis", new MeasureAxis());
            this.Set("preferContinuousAxis", true);
            this.Set("qHyperCube", new VisualizationHyperCube());
        } 
    }
    
    /// <summary>
    /// CombochartHyperCube narrows the hypercube's measure list to CombochartHyperCubeMeasureq
    /// items, and each of those carries series settings.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.CombochartHyperCubeDef")]
    public class CombochartHyperCube : VisualizationHyperCube, ICombochartHyperCube
    {
        /// <summary>
        /// MeasureInfo is virtual and typed as IEnumerable, so a subclass can override it and any
        /// sequence type, such as a list or an array, can be assigned.
        /// </summary>
        [JsonProperty("qMeasureInfo")]
        public virtual IEnumerable<CombochartHyperCubeMeasureq> MeasureInfo
        {
            get { return this.Get<IEnumerable<CombochartHyperCubeMeasureq>>("qMeasureInfo"); }
            set { this.Set("qMeasureInfo", value); }
        }
        public CombochartHyperCube()
        {
            // Starts with Enumerable.Empty, so a new combo chart hypercube exposes a sequence with
            // zero measures that can be enumerated straight away.
            this.Set("qMeasureInfo", Enumerable.Empty<CombochartHyperCubeMeasureq>() );
        } 
    }
    
    /// <summary>
    /// Each combo chart measure extends HyperCubeMeasureq with a single "series" entry.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasureqDef")]
    public class CombochartHyperCubeMeasureq : HyperCubeMeasureq, ICombochartHyperCubeMeasureq
    {
        [JsonProperty("series")]
        public CombochartSeries Series
        {
            get { return this.Get<CombochartSeries>("series"); }
            set { this.Set("series", value); }
        }

        public CombochartHyperCubeMeasureq()
        {
            // A fresh CombochartSeries per measure keeps series settings from being shared between
            // measures.
            this.Set("series", new CombochartSeries() );
        } 
    }
    
    /// <summary>
    /// DistributionplotLayout uses fully qualified names for most of its settings types. Short
    /// names such as DimensionAxis, MeasureAxis and GridLines bind to other types elsewhere in this
    /// file, so dropping the qualification would switch a property's type to whichever type the
    /// short name resolves to.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.DistributionplotProperties")]
    public class DistributionplotLayout : VisualizationBaseLayout, IDistributionplotLayout
    {
        [JsonProperty("dimensionAxis")]
        public SelneTro.Client.Visualizations.Picasso.DimensionAxis DimensionAxis
        {
            get { return this.Get<SelneTro.Client.Visualizations.Picasso.DimensionAxis>("dimensionAxis"); }
            set { this.Set("dimensionAxis", value); }
        }
        [JsonProperty("measureAxis")]
        public SelneTro.Client.Visualizations.Picasso.MeasureAxis MeasureAxis
        {
            get { return this.Get<SelneTro.Client.Visualizations.Picasso.MeasureAxis>("measureAxis"); }
            set { this.Set("measureAxis", value); }
        }
        /// <summary>
        /// The key here is "gridlines", all lowercase, while BarchartLayout stores its grid
        /// settings under "gridLine". Each class has to keep its own spelling, because the key is
        /// also the JSON name.
        /// </summary>
        [JsonProperty("gridlines")]
        public SelneTro.Client.Visualizations.Picasso.GridLines Gridlines
        {
            get { return this.Get<SelneTro.Client.Visualizations.Picasso.GridLines>("gridlines"); }
            set { this.Set("gridlines", value); }
        }
        /// <summary>
        /// This Orientation is the same unqualified Orientation type that BarchartLayout uses, not
        /// a type specific to the distribution plot.
        /// </summary>
        [JsonProperty("orientation")]
        public Orientation Orientation
        {
            get { return this.Get<Orientation>("orientation"); }
            set { this.Set("orientation", value); }
        }
        [JsonProperty("refLine")]
        public ReferenceLinesContainer RefLine
        {
            get { return this.Get<ReferenceLinesContainer>("refLine"); }
            set { this.Set("refLine", value); }
        }
        [JsonProperty("presentation")]
        public SelneTro.Client.Visualizations.DistributionplotComponents.PresentationSettings Presentation
        {
            get { return this.Get<SelneTro.Client.Visualizations.DistributionplotComponents.PresentationSettings>("presentation"); }
            set { this.Set("presentation", value); }
        }
        [JsonProperty("color")]
        public SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings Color
        {
            get { return this.Get<SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings>("color"); }
            set { this.Set("color", value); }
        }
        /// <summary>
        /// Sorting takes SortSettings from the BoxplotComponents namespace, while presentation and
        /// color come from DistributionplotComponents.
        /// </summary>
        [JsonProperty("sorting")]
        public SelneTro.Client.Visualizations.BoxplotComponents.SortSettings Sorting
        {
            get { return this.Get<SelneTro.Client.Visualizations.BoxplotComponents.SortSettings>("sorting"); }
            set { this.Set("sorting", value); }
        }
        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube HyperCube
        {
            get { return this.Get<VisualizationHyperCube>("qHyperCube"); }
            set { this.Set("qHyperCube", value); }
        }

        /// <summary>
        /// Seeds all nine keys, with a fresh instance for every object setting and
        /// Orientation.Vertical as the starting orientation, the same default BarchartLayout uses.
        /// </summary>
        public DistributionplotLayout()
        {
            this.Set("dimensionAxis", new SelneTro.Client.Visualizations.Picasso.DimensionAxis());
            this.Set("measureAxis", new SelneTro.Client.Visualizations.Picasso.MeasureAxis());
            this.Set("gridlines", new SelneTro.Client.Visualizations.Picasso.GridLines());
            this.Set("orientation", Orientation.Vertical);
            this.Set("refLine", new ReferenceLinesContainer());
            this.Set("presentation", new SelneTro.Client.Visualizations.DistributionplotComponents.PresentationSettings());
            this.Set("color", new SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings());
            this.Set("sorting", new SelneTro.Client.Visualizations.BoxplotComponents.SortSettings());
            this.Set("qHyperCube", new VisualizationHyperCube());
        } 
    }
    
    /// <summary>
    /// GaugeLayout mixes enum choices, flags, numbers and nested settings objects. It uses
    /// gauge-specific types for the axis, orientation, value mode and color rather than the shared
    /// ones.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.GaugeProperties")]
    public class GaugeLayout : VisualizationBaseLayout, IGaugeLayout
    {
        [JsonProperty("refLine")]
        public ReferenceLinesContainer RefLine
        {
            get { return this.Get<ReferenceLinesContainer>("refLine"); }
            set { this.Set("refLine", value); }
        }
        [JsonProperty("measureAxis")]
        public GaugeMeasureAxis MeasureAxis
        {
            get { return this.Get<GaugeMeasureAxis>("measureAxis"); }
            set { this.Set("measureAxis", value); }
        }
        [JsonProperty("gaugetype")]
        public GaugePropertiesGaugetype Gaugetype
        {
            get { return this.Get<GaugePropertiesGaugetype>("gaugetype"); }
            set { this.Set("gaugetype", value); }
        }
        [JsonProperty("autoOrientation")]
        public bool AutoOrientation
        {
            get { return this.Get<bool>("autoOrientation"); }
            set { this.Set("autoOrientation", value); }
        }
        /// <summary>
        /// Orientation is typed GaugePropertiesOrientation, so values of the Orientation enum used
        /// by the bar chart and distribution plot cannot be assigned to it without an explicit
        /// conversion, even though both are stored under "orientation".
        /// </summary>
        [JsonProperty("orientation")]
        public GaugePropertiesOrientation Orientation
        {
            get { return this.Get<GaugePropertiesOrientation>("orientation"); }
            set { this.Set("orientation", value); }
        }
        [JsonProperty("angle")]
        public float Angle
        {
            get { return this.Get<float>("angle"); }
            set { this.Set("angle", value); }
        }
        [JsonProperty("useSegments")]
        public bool UseSegments
        {
            get { return this.Get<bool>("useSegments"); }
            set { this.Set("useSegments", value); }
        }
        /// <summary>
        /// ProgressColor is stored as a plain int under its own key, separate from
        /// PaletteProgressColor, which holds a PaletteObject under "paletteProgressColor".
        /// </summary>
        [JsonProperty("progressColor")]
        public int ProgressColor
        {
            get { return this.Get<int>("progressColor"); }
            set { this.Set("progressColor", value); }
        }
        [JsonProperty("paletteProgressColor")]
        public PaletteObject PaletteProgressColor
        {
            get { return this.Get<PaletteObject>("paletteProgressColor"); }
            set { this.Set("paletteProgressColor", value); }
        }
        [JsonProperty("valueMode")]
        public GaugePropertiesValueMode ValueMode
        {
            get { return this.Get<GaugePropertiesValueMode>("valueMode"); }
            set { this.Set("valueMode", value); }
        }
        [JsonProperty("maxSegments")]
        public int MaxSegments
        {
            get { return this.Get<int>("maxSegments"); }
            set { this.Set("maxSegments", value); }
        }
        [JsonProperty("segmentInfo")]
        public GaugeSegmentInfo SegmentInfo
        {
            get { return this.Get<GaugeSegmentInfo>("segmentInfo"); }
            set { this.Set("segmentInfo", value); }
        }
        [JsonProperty("disclaimerClosed")]
        public bool DisclaimerClosed
        {
            get { return this.Get<bool>("disclaimerClosed"); }
            set { this.Set("disclaimerClosed", value); }
        }
        [JsonProperty("color")]
        public GaugeColorSettings Color
        {
            get { return this.Get<GaugeColorSettings>("color"); }
            set { this.Set("color", value); }
        }
        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube HyperCube
        {
            get { return this.Get<VisualizationHyperCube>("qHyperCube"); }
            set { this.Set("qHyperCube", value); }
        }

        /// <summary>
        /// Seeds all fifteen keys. Read together, the defaults give a new gauge that is Radial and
        /// Horizontal with AutoOrientation on and an Angle of 0.7. It has segments off with
        /// MaxSegments at 6, a ProgressColor of 3, Absolute value mode and DisclaimerClosed already
        /// true.
        /// </summary>
        public GaugeLayout()
        {
            this.Set("refLine", new ReferenceLinesContainer());
            this.Set("measureAxis", new GaugeMeasureAxis());
            this.Set("gaugetype", GaugePropertiesGaugetype.Radial);
            this.Set("autoOrientation", true);
            this.Set("orientation", GaugePropertiesOrientation.Horizontal);
            // 0.7f is a float literal, matching the float type that Angle reads back.
            this.Set("angle", 0.7f);
            this.Set("useSegments", false);
            this.Set("progressColor", 3);
            this.Set("paletteProgressColor", new PaletteObject());
            this.Set("valueMode", GaugePropertiesValueMode.Absolute);
            this.Set("maxSegments", 6);
            this.Set("segmentInfo", new GaugeSegmentInfo());
            this.Set("disclaimerClosed", true);
            this.Set("color", new GaugeColorSettings());
            this.Set("qHyperCube", new VisualizationHyperCube());
        } 
    }
    
    /// <summary>
    /// HistogramLayout shares the Picasso dimension axis and grid types and the distribution plot's
    /// ColorSettings, but takes its measure axis, bins and data point types from
    /// HistogramComponents.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.HistogramProperties")]
    public class HistogramLayout : VisualizationBaseLayout, IHistogramLayout
    {
        [JsonProperty("dimensionAxis")]
        public SelneTro.Client.Visualizations.Picasso.DimensionAxis DimensionAxis
        {
            get { return this.Get<SelneTro.Client.Visualizations.Picasso.DimensionAxis>("dimensionAxis"); }
            set { this.Set("dimensionAxis", value); }
        }
        /// <summary>
        /// This is HistogramComponents.MeasureAxis, a different type from the Picasso.MeasureAxis
        /// on DistributionplotLayout, even though both sit under the "measureAxis" key.
        /// </summary>
        [JsonProperty("measureAxis")]
        public SelneTro.Client.Visualizations.HistogramComponents.MeasureAxis MeasureAxis
        {
            get { return this.Get<SelneTro.Client.Visualizations.HistogramComponents.MeasureAxis>("measureAxis"); }
            set { this.Set("measureAxis", value); }
        }
        [JsonProperty("gridlines")]
        public SelneTro.Client.Visualizations.Picasso.GridLines Gridlines
        {
            get { return this.Get<SelneTro.Client.Visualizations.Picasso.GridLines>("gridlines"); }
            set { this.Set("gridlines", value); }
        }
        [JsonProperty("color")]
        public SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings Color
        {
            get { return this.Get<SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings>("color"); }
            set { this.Set("color", value); }
        }
        [JsonProperty("bins")]
        public SelneTro.Client.Visualizations.HistogramComponents.BinSettings Bins
        {
            get { return this.Get<SelneTro.Client.Visualizations.HistogramComponents.BinSettings>("bins"); }
            set { this.Set("bins", value); }
        }
        [JsonProperty("dataPoint")]
        public SelneTro.Client.Visualizations.HistogramComponents.HistogramDataPoint DataPoint
        {
            get { return this.Get<SelneTro.Client.Visualizations.HistogramComponents.HistogramDataPoint>("dataPoint"); }
            set { this.Set("dataPoint", value); }
        }
        [JsonProperty("refLine")]
        public ReferenceLinesContainer RefLine
        {
            get { return this.Get<ReferenceLinesContainer>("refLine"); }
            set { this.Set("refLine", value); }
        }
        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube HyperCube
        {
            get { return this.Get<VisualizationHyperCube>("qHyperCube"); }
            set { this.Set("qHyperCube", value); }
        }

        /// <summary>
        /// Seeds all eight keys with fresh instances. Unlike the bar chart and distribution plot
        /// layouts, this class has no orientation entry to seed.
        /// </summary>
        public HistogramLayout()
        {
            this.Set("dimensionAxis", new SelneTro.Client.Visualizations.Picasso.DimensionAxis());
            this.Set("measureAxis", new SelneTro.Client.Visualizations.HistogramComponents.MeasureAxis());
            this.Set("gridlines", new SelneTro.Client.Visualizations.Picasso.GridLines());
            this.Set("color", new SelneTro.Client.Visualizations.DistributionplotComponents.ColorSettings());
            this.Set("bins", new SelneTro.Client.Visualizations.HistogramComponents.BinSettings());
            this.Set("dataPoint", new SelneTro.Client.Visualizations.HistogramComponents.HistogramDataPoint());
            this.Set("refLine", new ReferenceLinesContainer());
            this.Set("qHyperCube", new VisualizationHyperCube());
        } 
    }
    
    /// <summary>
    /// KpiVisualizationHyperCube follows the same shape as CombochartHyperCube, with the measure
    /// list typed to KpiHyperCubeMeasureq.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.KpiVisualizationHyperCubeDef")]
    public class KpiVisualizationHyperCube : VisualizationHyperCube, IKpiVisualizationHyperCube
    {
        [JsonProperty("qMeasureInfo")]
        public virtual IEnumerable<KpiHyperCubeMeasureq> MeasureInfo
        {
            get { return this.Get<IEnumerable<KpiHyperCubeMeasureq>>("qMeasureInfo"); }
            set { this.Set("qMeasureInfo", value); }
        }
        public KpiVisualizationHyperCube()
        {
            // Starts with zero measures through Enumerable.Empty, the same way the combo chart
            // hypercube does.
            this.Set("qMeasureInfo", Enumerable.Empty<KpiHyperCubeMeasureq>() );
        } 
    }
    
    /// <summary>
    /// Each KPI measure adds conditional coloring and range limits to the base HyperCubeMeasureq.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasureqDef")]
    public class KpiHyperCubeMeasureq : HyperCubeMeasureq, IKpiHyperCubeMeasureq
    {
        [JsonProperty("conditionalColoring")]
        public KpiConditionalColoring ConditionalColoring
        {
            get { return this.Get<KpiConditionalColoring>("conditionalColoring"); }
            set { this.Set("conditionalColoring", value); }
        }
        /// <summary>
        /// The property is named MeasureAxis and stored under "measureAxis", yet its type is
        /// KpiRangeLimits rather than any axis type used by the layouts above. The same key
        /// therefore holds different types depending on which class owns the store.
        /// </summary>
        [JsonProperty("measureAxis")]
        public KpiRangeLimits MeasureAxis
        {
            get { return this.Get<KpiRangeLimits>("measureAxis"); }
            set { this.Set("measureAxis", value); }
        }

        /// <summary>
        /// Both entries get fresh instances, so each measure owns its own coloring and limits
        /// objects.
        /// </summary>
        public KpiHyperCubeMeasureq()
        {
            this.Set("conditionalColoring", new KpiConditionalColoring());
            this.Set("measureAxis", new KpiRangeLimits());
        } 
    }
    
}
