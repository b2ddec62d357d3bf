/*
 * The definition side of the measure object list. qData holds the view definition for each item,
 * and qType holds a type string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.MeasureObjectViewList")]
    public interface IMeasureObjectViewListDef : IMeasureListDef, IAbstractStructure
    {
        [JsonProperty("qData")]
        MeasureObjectViewDef Data { get; set; }
        [JsonProperty("qType")]
        string Type { get; set; }

    }
}
