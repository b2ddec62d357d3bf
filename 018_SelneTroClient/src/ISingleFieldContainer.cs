using Newtonsoft.Json;
using JsonRpc.Standard.Contracts;
using JsonRpc.Standard.Client;
using Garvovex.Engine;

namespace SelneTro.Client
{
    /// <summary>
    /// A layout that holds one computed hypercube.
    /// </summary>
    [LayoutFor("SelneTro.Client.SingleFieldContainerDef")]
    public interface ISingleFieldContainer : IAbstractStructure
    {
        [JsonProperty("qHyperCube")]
        HyperCube HyperCube { get; set; }

    }
}
