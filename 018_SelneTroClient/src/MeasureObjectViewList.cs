/*
 * Measure list layout whose qItems entry is typed as a sequence of MeasureObjectViewListContainer
 * entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.MeasureObjectViewListDef")]
    public class MeasureObjectViewList : Garvovex.Engine.MeasureList, IMeasureObjectViewList
    {
        [JsonProperty("qItems")]
        public IEnumerable<MeasureObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<MeasureObjectViewListContainer>>("qItems"); }
            set { Set("qItems", value); }
        }

        /// <summary>
        /// Starts qItems as an empty sequence, so Items on a new instance enumerates zero entries
        /// instead of needing a null check.
        /// </summary>
        public MeasureObjectViewList()
        {
            Set("qItems", Enumerable.Empty<MeasureObjectViewListContainer>());
        }
                
    }
}
