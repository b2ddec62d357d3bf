/*
 * Declares the JSON shape of a boxplot chart as two paired interfaces: one for the stored
 * properties and one for the computed layout. Each names the other by full type name in its
 * PropertiesFor or LayoutFor attribute. Newtonsoft's JsonProperty maps each member to its JSON
 * key, and both sides use the same keys, so a setting in the properties appears under that key in
 * the layout.
 */
namespace SelneTro.Client.Visualizations
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
using SelneTro.Client.Visualizations.BoxplotComponents;
using SelneTro.Client.Visualizations.Components;
    using SelneTro.Client.Visualizations.Picasso;
    using GridLines = SelneTro.Client.Visualizations.Picasso.GridLines;

    [PropertiesFor("SelneTro.Client.Visualizations.BoxplotLayout")]
    public interface IBoxplotProperties : IVisualizationBaseProperties
    {
        /// <summary>
        /// The properties side types "boxplotDef" as BoxplotDef, while the layout reads the same
        /// key into BoxplotComponents.Boxplot, so the two sides hold different types under one key.
        /// </summary>
        [JsonProperty("boxplotDef")]
        BoxplotDef BoxplotDef { get; set; }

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

        [JsonProperty("sorting")]
        SortSettings Sorting { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.BoxplotProperties")]
    public interface IBoxplotLayout : IVisualizationBaseLayout
    {
        [JsonProperty("boxplotDef")]
        BoxplotComponents.Boxplot BoxplotDef { get; set; }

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

        [JsonProperty("sorting")]
        SortSettings Sorting { get; set; }
    }
}
