/*
 * App object list layout whose qItems entry is typed as a sequence of SheetObjectViewListContainer
 * entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetObjectViewListDef")]
    public class SheetObjectViewList : AppObjectList, ISheetObjectViewList
    {
        [JsonProperty("qItems")]
        public IEnumerable<SheetObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<SheetObjectViewListContainer>>("qItems"); }
            set { Set("qItems", value); }
        }

        /// <summary>
        /// Starts qItems as an empty sequence, so Items on a new instance enumerates zero entries
        /// instead of needing a null check.
        /// </summary>
        public SheetObjectViewList()
        {
            Set("qItems", Enumerable.Empty<SheetObjectViewListContainer>());
        }
                
    }
}
