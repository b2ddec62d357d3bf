/*
 * Has the same shape as the dimension alignment, but uses the measure-specific
 * TextAlignMeasureAlign value type.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations;

public interface ITextAlignMeasure : IAbstractStructure
{

    [JsonProperty("auto")]
    bool Auto { get; set; }
    
    [JsonProperty("align")]
    TextAlignMeasureAlign Align { get; set; }

}
