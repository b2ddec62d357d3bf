/*
 * The bar chart properties, paired with BarchartLayout. They hold the hypercube definition plus
 * the same display settings, with the same JSON keys and types as the layout.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.BarchartLayout")]
    public interface IBarchartProperties : IVisualizationBaseProperties, IGenericObjectProperties, IAbstractStructure
    {
        /// <summary>
        /// This is the only member without a same-key twin in the layout, which carries qHyperCube
        /// instead.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }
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
        /// <summary>
        /// Every member after the hypercube definition shares its key and type with
        /// IBarchartLayout, so renaming a key on one side only leaves the pair out of step.
        /// </summary>
        [JsonProperty("preferContinuousAxis")]
        bool PreferContinuousAxis { get; set; }

    }
}
