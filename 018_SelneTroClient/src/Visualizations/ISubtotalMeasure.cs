/*
 * Subtotal option for a measure: an enable flag and a label, serialized as enable and label.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations;

public interface ISubtotalMeasure : IAbstractStructure
{
    
    [JsonProperty("enable")]
    bool Enable { get; set; }
    
    [JsonProperty("label")]
    string Label { get; set; }

}
