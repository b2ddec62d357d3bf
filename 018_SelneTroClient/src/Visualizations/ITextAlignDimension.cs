/*
 * Alignment for dimension text: an Auto flag and an explicit Align value, keyed auto and align.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations;

public interface ITextAlignDimension : IAbstractStructure
{

    [JsonProperty("auto")]
    bool Auto { get; set; }
    
    [JsonProperty("align")]
    TextAlignDimensionAlign Align { get; set; }

}
