/*
 * The sheet list properties, whose qAppObjectListDef holds the sheet view list definition. The
 * attribute pairs them with SheetListLayout.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.SheetListLayout")]
    public interface ISheetListProperties : IGenericObjectListProperties, IGenericObjectProperties, IAbstractStructure
    {
        [JsonProperty("qAppObjectListDef")]
        SheetObjectViewListDef AppObjectListDef { get; set; }

    }
}
