/*
 * Declares the text-and-image layout: markdown text, a background, responsive settings and a list
 * of image contents, with qHyperCube narrowed by new to VisualizationHyperCube.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.JsonRpc;
using System.Collections.Generic;

namespace SelneTro.Client.Visualizations;

[LayoutFor("SelneTro.Client.Visualizations.TextImageProperties")]
public interface ITextImageLayout : IVisualizationBaseLayout
{

    [JsonProperty("markdown")]
    string Markdown { get; set; }
    
    [JsonProperty("background")]
    TextImageBackground Background { get; set; }
    
    [JsonProperty("responsive")]
    TextImagePropertiesResponsive Responsive { get; set; }
    
    /// <summary>
    /// Entries use the layout type TextImageContent, while the properties side lists
    /// TextImageContentDef.
    /// </summary>
    [JsonProperty("images")]
    IEnumerable<TextImageContent> Images { get; set; }

    [JsonProperty("qHyperCube")]
    new VisualizationHyperCube HyperCube { get; set; }

}
