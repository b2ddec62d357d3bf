/*
 * Declares the treemap's editable properties. Labels, color and legend use the same types and keys
 * as the layout, while the hypercube appears as a definition under qHyperCubeDef.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.JsonRpc;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{

    [PropertiesFor("SelneTro.Client.Visualizations.TreemapLayout")]
    public interface ITreemapProperties : IVisualizationBaseProperties
    {
        [JsonProperty("qHyperCubeDef")]
        new VisualizationHyperCubeDef HyperCubeDef { get; set; }
        
        [JsonProperty("labels")]
        TreemapLabels Labels { get; set; }
        
        [JsonProperty("color")]
        ColorMode Color { get; set; }
        
        [JsonProperty("legend")]
        Legend Legend { get; set; }

    }

}
