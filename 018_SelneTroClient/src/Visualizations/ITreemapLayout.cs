/*
 * Declares the treemap layout: labels, color mode and legend, plus qHyperCube narrowed by new to
 * the concrete VisualizationHyperCube type.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.JsonRpc;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations;

[LayoutFor("SelneTro.Client.Visualizations.TreemapProperties")]
public interface ITreemapLayout : IVisualizationBaseLayout
{

    [JsonProperty("labels")]
    TreemapLabels Labels { get; set; }
    
    /// <summary>
    /// Uses the same ColorMode type as the properties side.
    /// </summary>
    [JsonProperty("color")]
    ColorMode Color { get; set; }
    
    [JsonProperty("legend")]
    Legend Legend { get; set; }
    
    [JsonProperty("qHyperCube")]
    new VisualizationHyperCube HyperCube { get; set; }

} 
