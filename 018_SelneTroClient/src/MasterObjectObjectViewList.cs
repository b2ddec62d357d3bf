/*
 * App object list layout whose qItems entry is typed as a sequence of
 * MasterObjectObjectViewListContainer entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.MasterObjectObjectViewListDef")]
    public class MasterObjectObjectViewList : AppObjectList, IMasterObjectObjectViewList
    {
        [JsonProperty("qItems")]
        public IEnumerable<MasterObjectObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<MasterObjectObjectViewListContainer>>("qItems"); }
            set { Set("qItems", value); }
        }
        
        /// <summary>
        /// Starts qItems as an empty sequence, so Items on a new instance enumerates zero entries
        /// instead of needing a null check.
        /// </summary>
        public MasterObjectObjectViewList()
        {
            Set("qItems", Enumerable.Empty<MasterObjectObjectViewListContainer>());
        }
        
    }
}
