/*
 * Declares a widget layout: a template id, five generic string slots and a hypercube narrowed by
 * new to VisualizationHyperCube.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations;

[LayoutFor("SelneTro.Client.Visualizations.WidgetProperties")]
public interface IWidgetLayout : IVisualizationBaseLayout
{
    [JsonProperty("templateId")]
    string TemplateId { get; set; }
    
    /// <summary>
    /// Property1 to Property5 are plain strings under the keys property1 to property5.
    /// </summary>
    [JsonProperty("property1")]
    string Property1 { get; set; }
    
    [JsonProperty("property2")]
    string Property2 { get; set; }
    
    [JsonProperty("property3")]
    string Property3 { get; set; }
    
    [JsonProperty("property4")]
    string Property4 { get; set; }
    
    [JsonProperty("property5")]
    string Property5 { get; set; }

    [JsonProperty("qHyperCube")]
    new VisualizationHyperCube HyperCube { get; set; }

}
