/*
 * Container entry that wraps one DimensionObjectView under qData. The constructor stores a fresh
 * view there, so Data starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public class DimensionObjectViewListContainer : NxContainerEntry, IDimensionObjectViewListContainer
    {
        [JsonProperty("qData")]
        public DimensionObjectView Data
        {
            get { return Get<DimensionObjectView>("qData"); }
            set { Set("qData", value); }
        }

        public DimensionObjectViewListContainer()
        {
            Set("qData", new DimensionObjectView());
        }

    }
}
