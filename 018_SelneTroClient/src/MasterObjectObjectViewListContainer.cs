/*
 * Container entry that wraps one MasterObjectObjectView under qData. The constructor stores a
 * fresh view there, so Data starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public class MasterObjectObjectViewListContainer : NxContainerEntry, IMasterObjectObjectViewListContainer
    {
        [JsonProperty("qData")]
        public MasterObjectObjectView Data
        {
            get { return Get<MasterObjectObjectView>("qData"); }
            set { Set("qData", value); }
        }

        public MasterObjectObjectViewListContainer()
        {
            Set("qData", new MasterObjectObjectView());
        }

    }
}
