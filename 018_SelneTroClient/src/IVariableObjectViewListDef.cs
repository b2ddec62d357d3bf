/*
 * The definition of the variable view list. qData holds the per-item view definition, and qType
 * holds a type string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.VariableObjectViewList")]
    public interface IVariableObjectViewListDef : IVariableListDef, IAbstractStructure
    {
        [JsonProperty("qData")]
        VariableObjectViewDef Data { get; set; }
        [JsonProperty("qType")]
        string Type { get; set; }

    }
}
