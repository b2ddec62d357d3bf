/*
 * Dimension list layout whose qItems entry is typed as a sequence of
 * DimensionObjectViewListContainer entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.DimensionObjectViewListDef")]
    public class DimensionObjectViewList : Garvovex.Engine.DimensionList, IDimensionObjectViewList
    {
        [JsonProperty("qItems")]
        public IEnumerable<DimensionObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<DimensionObjectViewListContainer>>("qItems"); }
            set { Set("qItems", value); }
        }

        /// <summary>
        /// Starts qItems as an empty sequence, so Items on a new instance enumerates zero entries
        /// instead of needing a null check.
        /// </summary>
        public DimensionObjectViewList()
        {
            Set("qItems", Enumerable.Empty<DimensionObjectViewListContainer>());
        }
                
    }
}
