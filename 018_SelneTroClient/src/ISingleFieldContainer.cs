/*
 * The layout side of a single-field container, carrying only a hypercube under qHyperCube.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SingleFieldContainerDef")]
    public interface ISingleFieldContainer : IAbstractStructure
    {
        [JsonProperty("qHyperCube")]
        HyperCube HyperCube { get; set; }

    }
}
