/*
 * Declares the waterfall chart layout: measure axis, gridlines, color, legend, number formatting
 * and a waterfall-specific hypercube. The alias and the Picasso prefix tie MeasureAxis and
 * GridLines to the Picasso namespace.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.JsonRpc;
using SelneTro.Client.Visualizations.Picasso;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.DistributionplotComponents;
using SelneTro.Client.Visualizations.WaterfallChartComponents;
using MeasureAxis = SelneTro.Client.Visualizations.Picasso.MeasureAxis;

namespace SelneTro.Client.Visualizations;

[LayoutFor("SelneTro.Client.Visualizations.WaterfallChartProperties")]
public interface IWaterfallChartLayout : IVisualizationBaseLayout
{

    [JsonProperty("measureAxis")]
    MeasureAxis MeasureAxis { get; set; }
    
    [JsonProperty("gridlines")]
    Picasso.GridLines Gridlines { get; set; }
    
    [JsonProperty("color")]
    ColorSettings Color { get; set; }
    
    [JsonProperty("legend")]
    Legend Legend { get; set; }
    
    /// <summary>
    /// This qDef sits at the top level of the layout, apart from the qDef inside each measure.
    /// </summary>
    [JsonProperty("qDef")]
    NumberFormatting Def { get; set; }
    
    [JsonProperty("qHyperCube")]
    new WaterfallChartHyperCube HyperCube { get; set; }
    
}
