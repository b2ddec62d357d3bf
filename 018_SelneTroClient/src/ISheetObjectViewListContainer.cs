/*
 * One item of the sheet view list, holding a SheetObjectView under qData.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface ISheetObjectViewListContainer : INxContainerEntry, IAbstractStructure
    {
        [JsonProperty("qData")]
        SheetObjectView Data { get; set; }

    }
}
