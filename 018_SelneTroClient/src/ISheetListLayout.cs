/*
 * The sheet list layout, holding the sheet view list under qAppObjectList. The attribute pairs it
 * with SheetListProperties.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetListProperties")]
    public interface ISheetListLayout : IGenericObjectListLayout, IGenericObjectLayout, IAbstractStructure
    {
        [JsonProperty("qAppObjectList")]
        SheetObjectViewList AppObjectList { get; set; }

    }
}
