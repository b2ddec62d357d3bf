/*
 * Models the JSON of a gauge: a properties interface with the hypercube definition and all gauge
 * display settings, and a layout interface that repeats those settings under the same keys plus
 * the evaluated hypercube. The two name each other through PropertiesFor and LayoutFor. IGauge
 * exposes them typed, with async getters and a hypercube pager.
 */
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using SelneTro.Client.Visualizations.Components;

    [PropertiesFor("SelneTro.Client.Visualizations.GaugeLayout")]
    public interface IGaugeProperties : IVisualizationBaseProperties
    {
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("refLine")]
        ReferenceLinesContainer RefLine { get; set; }

        /// <summary>
        /// Unlike the boxplot and the other charts here, the gauge uses its own GaugeMeasureAxis
        /// type for the measure axis.
        /// </summary>
        [JsonProperty("measureAxis")]
        GaugeMeasureAxis MeasureAxis { get; set; }

        /// <summary>
        /// The key is written exactly as "gaugetype", all lowercase, unlike the camel-case keys
        /// around it. Renaming it would change the JSON key that is written.
        /// </summary>
        [JsonProperty("gaugetype")]
        GaugePropertiesGaugetype Gaugetype { get; set; }

        [JsonProperty("autoOrientation")]
        bool AutoOrientation { get; set; }

        /// <summary>
        /// Orientation is typed GaugePropertiesOrientation, not the shared Orientation used by the
        /// other charts here, and sits beside an AutoOrientation flag.
        /// </summary>
        [JsonProperty("orientation")]
        GaugePropertiesOrientation Orientation { get; set; }

        [JsonProperty("angle")]
        float Angle { get; set; }

        [JsonProperty("useSegments")]
        bool UseSegments { get; set; }

        /// <summary>
        /// ProgressColor is a plain int and PaletteProgressColor a PaletteObject; each is
        /// serialized under its own key, with nothing here linking the two.
        /// </summary>
        [JsonProperty("progressColor")]
        int ProgressColor { get; set; }

        [JsonProperty("paletteProgressColor")]
        PaletteObject PaletteProgressColor { get; set; }

        [JsonProperty("valueMode")]
        GaugePropertiesValueMode ValueMode { get; set; }

        /// <summary>
        /// MaxSegments and SegmentInfo sit beside the UseSegments flag, and nothing in these
        /// interfaces limits the range of MaxSegments.
        /// </summary>
        [JsonProperty("maxSegments")]
        int MaxSegments { get; set; }

        [JsonProperty("segmentInfo")]
        GaugeSegmentInfo SegmentInfo { get; set; }

        [JsonProperty("disclaimerClosed")]
        bool DisclaimerClosed { get; set; }

        [JsonProperty("color")]
        GaugeColorSettings Color { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.GaugeProperties")]
    public interface IGaugeLayout : IVisualizationBaseLayout
    {
        [JsonProperty("refLine")]
        ReferenceLinesContainer RefLine { get; set; }

        [JsonProperty("measureAxis")]
        GaugeMeasureAxis MeasureAxis { get; set; }

        [JsonProperty("gaugetype")]
        GaugePropertiesGaugetype Gaugetype { get; set; }

        [JsonProperty("autoOrientation")]
        bool AutoOrientation { get; set; }

        [JsonProperty("orientation")]
        GaugePropertiesOrientation Orientation { get; set; }

        [JsonProperty("angle")]
        float Angle { get; set; }

        [JsonProperty("useSegments")]
        bool UseSegments { get; set; }

        [JsonProperty("progressColor")]
        int ProgressColor { get; set; }

        [JsonProperty("paletteProgressColor")]
        PaletteObject PaletteProgressColor { get; set; }

        [JsonProperty("valueMode")]
        GaugePropertiesValueMode ValueMode { get; set; }

        [JsonProperty("maxSegments")]
        int MaxSegments { get; set; }

        [JsonProperty("segmentInfo")]
        GaugeSegmentInfo SegmentInfo { get; set; }

        [JsonProperty("disclaimerClosed")]
        bool DisclaimerClosed { get; set; }

        [JsonProperty("color")]
        GaugeColorSettings Color { get; set; }

        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }

    public interface IGauge : IVisualizationBase
    {
        new GaugeProperties Properties { get; set; }

        Task<GaugeProperties> GetPropertiesAsync();

        Task<GaugeLayout> GetLayoutAsync();

        new GaugeLayout Layout { get; }

        new HyperCubePager HyperCubePager { get; }
    }
}
