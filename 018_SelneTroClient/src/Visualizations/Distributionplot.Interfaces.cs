/*
 * Models the JSON of a distribution plot as a properties interface and a layout interface that
 * name each other in their PropertiesFor and LayoutFor attributes. Both share the axis, gridline,
 * orientation, reference line, presentation, color and sorting keys. The properties add the
 * hypercube definition under qHyperCubeDef, and the layout adds the evaluated hypercube under
 * qHyperCube. IDistributionplot exposes typed properties, layout, async getters and a hypercube
 * pager.
 */
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using SelneTro.Client.Visualizations.Components;
    using SelneTro.Client.Visualizations.Picasso;
    using SelneTro.Client.Visualizations.DistributionplotComponents;
    using SelneTro.Client.Visualizations.BoxplotComponents;
    using GridLines = SelneTro.Client.Visualizations.Picasso.GridLines;

    [PropertiesFor("SelneTro.Client.Visualizations.DistributionplotLayout")]
    public interface IDistributionplotProperties : IVisualizationBaseProperties
    {
        /// <summary>
        /// Uses the general VisualizationHyperCubeDef rather than a chart-specific definition like
        /// the combo chart's, so measures carry no extra per-measure settings here.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("dimensionAxis")]
        Picasso.DimensionAxis DimensionAxis { get; set; }

        [JsonProperty("measureAxis")]
        Picasso.MeasureAxis MeasureAxis { get; set; }

        /// <summary>
        /// GridLines here is the Picasso type fixed by the alias above, not any other GridLines
        /// reachable through the imported namespaces.
        /// </summary>
        [JsonProperty("gridlines")]
        GridLines Gridlines { get; set; }

        [JsonProperty("orientation")]
        Orientation Orientation { get; set; }

        [JsonProperty("refLine")]
        ReferenceLinesContainer RefLine { get; set; }

        [JsonProperty("presentation")]
        PresentationSettings Presentation { get; set; }

        [JsonProperty("color")]
        ColorSettings Color { get; set; }

        [JsonProperty("sorting")]
        SortSettings Sorting { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.DistributionplotProperties")]
    public interface IDistributionplotLayout : IVisualizationBaseLayout
    {
        [JsonProperty("dimensionAxis")]
        Picasso.DimensionAxis DimensionAxis { get; set; }

        [JsonProperty("measureAxis")]
        Picasso.MeasureAxis MeasureAxis { get; set; }

        [JsonProperty("gridlines")]
        GridLines Gridlines { get; set; }

        [JsonProperty("orientation")]
        Orientation Orientation { get; set; }

        [JsonProperty("refLine")]
        ReferenceLinesContainer RefLine { get; set; }

        [JsonProperty("presentation")]
        PresentationSettings Presentation { get; set; }

        [JsonProperty("color")]
        ColorSettings Color { get; set; }

        [JsonProperty("sorting")]
        SortSettings Sorting { get; set; }

        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }

    public interface IDistributionplot : IVisualizationBase
    {
        /// <summary>
        /// The new modifier hides the base Properties with the distribution plot type; the layout
        /// and pager below do the same.
        /// </summary>
        new DistributionplotProperties Properties { get; set; }

        Task<DistributionplotProperties> GetPropertiesAsync();

        Task<DistributionplotLayout> GetLayoutAsync();

        new DistributionplotLayout Layout { get; }

        new HyperCubePager HyperCubePager { get; }
    }
}
