/*
 * The bar chart layout as read back: reference lines, grouping, orientation, scroll start, grid
 * lines, data points, colour, legend, both axes, the continuous-axis flag and the visualization
 * hypercube under qHyperCube.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    [LayoutFor("SelneTro.Client.Visualizations.BarchartProperties")]
    public interface IBarchartLayout : IVisualizationBaseLayout, IGenericObjectLayout, IAbstractStructure
    {
        /// <summary>
        /// Component types are written as Visualizations.Components.X. This resolves relative to
        /// the enclosing SelneTro.Client.Visualizations namespace, so no extra using directive is
        /// needed.
        /// </summary>
        [JsonProperty("refLine")]
        Visualizations.Components.ReferenceLinesContainer RefLine { get; set; }
        [JsonProperty("barGrouping")]
        Visualizations.Components.BarGrouping BarGrouping { get; set; }
        [JsonProperty("orientation")]
        Visualizations.Components.Orientation Orientation { get; set; }
        [JsonProperty("scrollStartPos")]
        float ScrollStartPos { get; set; }
        [JsonProperty("gridLine")]
        Visualizations.Components.GridLines GridLine { get; set; }
        [JsonProperty("dataPoint")]
        Visualizations.Components.BarchartDataPoint DataPoint { get; set; }
        [JsonProperty("color")]
        Visualizations.Components.ColorMode Color { get; set; }
        [JsonProperty("legend")]
        Visualizations.Components.Legend Legend { get; set; }
        [JsonProperty("dimensionAxis")]
        Visualizations.Components.DimensionAxis DimensionAxis { get; set; }
        [JsonProperty("measureAxis")]
        Visualizations.Components.MeasureAxis MeasureAxis { get; set; }
        [JsonProperty("preferContinuousAxis")]
        bool PreferContinuousAxis { get; set; }
        /// <summary>
        /// The layout side holds a VisualizationHyperCube under qHyperCube. The properties side
        /// instead holds a VisualizationHyperCubeDef under qHyperCubeDef.
        /// </summary>
        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }

    }
}
