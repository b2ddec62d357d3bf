/*
 * Container entry that wraps one SheetObjectView under qData. The constructor stores a fresh view
 * there, so Data starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public class SheetObjectViewListContainer : NxContainerEntry, ISheetObjectViewListContainer
    {
        [JsonProperty("qData")]
        public SheetObjectView Data
        {
            get { return Get<SheetObjectView>("qData"); }
            set { Set("qData", value); }
        }

        public SheetObjectViewListContainer()
        {
            Set("qData", new SheetObjectView());
        }

    }
}
