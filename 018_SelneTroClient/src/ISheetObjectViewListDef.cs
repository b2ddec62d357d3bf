/*
 * The definition of the sheet view list. qData holds the per-item view definition, and qType holds
 * a type string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.SheetObjectViewList")]
    public interface ISheetObjectViewListDef : IAppObjectListDef, IAbstractStructure
    {
        [JsonProperty("qData")]
        SheetObjectViewDef Data { get; set; }
        [JsonProperty("qType")]
        string Type { get; set; }

    }
}
