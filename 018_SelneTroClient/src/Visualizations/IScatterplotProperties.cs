/*
 * Declares the JSON shape of a scatterplot layout, mapping each member to its wire key through
 * JsonProperty and pairing the interface with its properties type through LayoutFor.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Components;
using SelneTro.JsonRpc;

namespace SelneTro.Client.Visualizations
{
    
    /// <summary>
    /// The string must match the full type name exactly, because a plain string is not checked when
    /// the named class is renamed.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.ScatterplotProperties")]
    public interface IScatterplotLayout : IVisualizationBaseLayout
    {

        [JsonProperty("refLine")]
        ScatterplotReferenceLines RefLine { get; set; }
        
        [JsonProperty("dataPoint")]
        ScatterplotDataPoint DataPoint { get; set; }
        
        [JsonProperty("labels")]
        ScatterplotLabels Labels { get; set; }
        
        [JsonProperty("gridLine")]
        GridLines GridLine { get; set; }
        
        [JsonProperty("compressionResolution")]
        int CompressionResolution { get; set; }
        
        [JsonProperty("color")]
        ColorMode Color { get; set; }
        
        [JsonProperty("legend")]
        Legend Legend { get; set; }
        
        [JsonProperty("xAxis")]
        ScatterplotXAxis XAxis { get; set; }
        
        [JsonProperty("yAxis")]
        ScatterplotYAxis YAxis { get; set; }
        
        [JsonProperty("navigation")]
        bool Navigation { get; set; }
        
        /// <summary>
        /// The new modifier hides the inherited HyperCube member, so this interface exposes the
        /// concrete VisualizationHyperCube type under qHyperCube.
        /// </summary>
        [JsonProperty("qHyperCube")]
        new VisualizationHyperCube HyperCube { get; set; }

    }

}
