/*
 * One entry of a measure object list, holding its measure view under the qData key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface IMeasureObjectViewListContainer : INxContainerEntry, IAbstractStructure
    {
        [JsonProperty("qData")]
        MeasureObjectView Data { get; set; }

    }
}
