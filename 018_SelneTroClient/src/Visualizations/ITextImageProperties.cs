/*
 * Declares the editable properties of a text-and-image visualization. They match the layout's keys
 * but use definition types for the background and the images.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.JsonRpc;
using System.Collections.Generic;

namespace SelneTro.Client.Visualizations
{

    [PropertiesFor("SelneTro.Client.Visualizations.TextImageLayout")]
    public interface ITextImageProperties : IVisualizationBaseProperties
    {
        
        /// <summary>
        /// Redeclared with new so that the qHyperCubeDef key carries the concrete
        /// VisualizationHyperCubeDef type.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        new VisualizationHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("markdown")]
        string Markdown { get; set; }
        
        [JsonProperty("background")]
        TextImageBackgroundDef Background { get; set; }
        
        [JsonProperty("responsive")]
        TextImagePropertiesResponsive Responsive { get; set; }
        
        /// <summary>
        /// Entries are definitions, while the layout exposes TextImageContent.
        /// </summary>
        [JsonProperty("images")]
        IEnumerable<TextImageContentDef> Images { get; set; }


    }

}
