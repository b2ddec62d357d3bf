/*
 * Models the JSON of a histogram as paired properties and layout interfaces that share the axis,
 * gridline, color, bin, data point and reference line keys. The properties carry the hypercube
 * definition under qHyperCubeDef, and the layout carries the evaluated hypercube under qHyperCube.
 * IHistogram exposes both typed, with async getters and a hypercube pager.
 */
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using SelneTro.Client.Visualizations.Picasso;
    using SelneTro.Client.Visualizations.HistogramComponents;
    using SelneTro.Client.Visualizations.Components;
    using SelneTro.Client.Visualizations.DistributionplotComponents;
    using GridLines = SelneTro.Client.Visualizations.Picasso.GridLines;

    [PropertiesFor("SelneTro.Client.Visualizations.HistogramLayout")]
    public interface IHistogramProperties : IVisualizationBaseProperties
    {
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("dimensionAxis")]
        Picasso.DimensionAxis DimensionAxis { get; set; }

        /// <summary>
        /// Both Picasso and HistogramComponents are imported, and the qualifier selects the
        /// histogram's own MeasureAxis while DimensionAxis stays the Picasso one.
        /// </summary>
        [JsonProperty("measureAxis")]
        HistogramComponents.MeasureAxis MeasureAxis { get; set; }

        [JsonProperty("gridlines")]
        GridLines Gridlines { get; set; }

        [JsonProperty("color")]
        ColorSettings Color { get; set; }

        /// <summary>
        /// Bins holds the BinSettings under "bins", a key that among these chart interfaces only
        /// the histogram has.
        /// </summary>
        [JsonProperty("bins")]
        BinSettings Bins { get; set; }

        /// <summary>
        /// DataPoint uses the histogram's own HistogramDataPoint type, distinct from the combo
        /// chart's data point type under the same key.
        /// </summary>
        [JsonProperty("dataPoint")]
        HistogramDataPoint DataPoint { get; set; }

        [JsonProperty("refLine")]
        ReferenceLinesContainer RefLine { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.HistogramProperties")]
    public interface IHistogramLayout : IVisualizationBaseLayout
    {
        [JsonProperty("dimensionAxis")]
        Picasso.DimensionAxis DimensionAxis { get; set; }

        [JsonProperty("measureAxis")]
        HistogramComponents.MeasureAxis MeasureAxis { get; set; }

        [JsonProperty("gridlines")]
        GridLines Gridlines { get; set; }

        [JsonProperty("color")]
        ColorSettings Color { get; set; }

        [JsonProperty("bins")]
        BinSettings Bins { get; set; }

        [JsonProperty("dataPoint")]
        HistogramDataPoint DataPoint { get; set; }

        [JsonProperty("refLine")]
        ReferenceLinesContainer RefLine { get; set; }

        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }

    public interface IHistogram : IVisualizationBase
    {
        /// <summary>
        /// Hides the base Properties with the histogram type, as Layout and HyperCubePager do
        /// below.
        /// </summary>
        new HistogramProperties Properties { get; set; }

        Task<HistogramProperties> GetPropertiesAsync();

        Task<HistogramLayout> GetLayoutAsync();

        new HistogramLayout Layout { get; }

        new HyperCubePager HyperCubePager { get; }
    }
}
