/*
 * Declares the waterfall chart's editable properties with the same keys and types as its layout,
 * except that the hypercube is a WaterfallChartHyperCubeDef under qHyperCubeDef.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Picasso;
using SelneTro.Client.Visualizations.Components;
using SelneTro.JsonRpc;
using SelneTro.Client.Visualizations.DistributionplotComponents;
using SelneTro.Client.Visualizations.WaterfallChartComponents;
using MeasureAxis = SelneTro.Client.Visualizations.Picasso.MeasureAxis;

namespace SelneTro.Client.Visualizations;

[PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartLayout")]
public interface IWaterfallChartProperties : IVisualizationBaseProperties
{

    /// <summary>
    /// Hidden with new so that the definition carries waterfall measure definitions.
    /// </summary>
    [JsonProperty("qHyperCubeDef")]
    new WaterfallChartHyperCubeDef HyperCubeDef { get; set; }
    
    [JsonProperty("measureAxis")]
    MeasureAxis MeasureAxis { get; set; }
    
    [JsonProperty("gridlines")]
    Picasso.GridLines Gridlines { get; set; }
    
    [JsonProperty("color")]
    ColorSettings Color { get; set; }
    
    [JsonProperty("legend")]
    Legend Legend { get; set; }
    
    /// <summary>
    /// Top-level number formatting, separate from the qDef of each measure.
    /// </summary>
    [JsonProperty("qDef")]
    NumberFormatting Def { get; set; }

}
