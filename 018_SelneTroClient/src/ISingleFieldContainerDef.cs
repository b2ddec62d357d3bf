/*
 * The definition side of the single-field container, carrying only the hypercube definition under
 * qHyperCubeDef.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.SingleFieldContainer")]
    public interface ISingleFieldContainerDef : IAbstractStructure
    {
        [JsonProperty("qHyperCubeDef")]
        HyperCubeDef HyperCubeDef { get; set; }

    }
}
