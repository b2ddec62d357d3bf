/*
 * Variable list layout whose qItems entry is typed as a sequence of
 * VariableObjectViewListContainer entries.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableObjectViewListDef")]
    public class VariableObjectViewList : Garvovex.Engine.VariableList, IVariableObjectViewList
    {
        [JsonProperty("qItems")]
        public IEnumerable<VariableObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<VariableObjectViewListContainer>>("qItems"); }
            set { Set("qItems", value); }
        }
        
        /// <summary>
        /// Starts qItems as an empty sequence, so Items on a new instance enumerates zero entries
        /// instead of needing a null check.
        /// </summary>
        public VariableObjectViewList()
        {
            Set("qItems", Enumerable.Empty<VariableObjectViewListContainer>());
        }
        
    }
}
