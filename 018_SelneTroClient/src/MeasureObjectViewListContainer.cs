/*
 * Container entry that wraps one MeasureObjectView under qData. The constructor stores a fresh
 * view there, so Data starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public class MeasureObjectViewListContainer : NxContainerEntry, IMeasureObjectViewListContainer
    {
        [JsonProperty("qData")]
        public MeasureObjectView Data
        {
            get { return Get<MeasureObjectView>("qData"); }
            set { Set("qData", value); }
        }

        public MeasureObjectViewListContainer()
        {
            Set("qData", new MeasureObjectView());
        }

    }
}
