/*
 * The sheet view list as returned: an app object list whose qItems are containers, each holding
 * one SheetObjectView.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetObjectViewListDef")]
    public interface ISheetObjectViewList : IAppObjectList, IAbstractStructure
    {
        [JsonProperty("qItems")]
        IEnumerable<SheetObjectViewListContainer> Items { get; set; }

    }
}
