/*
 * Variable list item that wraps one VariableObjectView under qData. The constructor stores a fresh
 * view there, so Data starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public class VariableObjectViewListContainer : NxVariableListItem, IVariableObjectViewListContainer
    {
        [JsonProperty("qData")]
        public VariableObjectView Data
        {
            get { return Get<VariableObjectView>("qData"); }
            set { Set("qData", value); }
        }

        public VariableObjectViewListContainer()
        {
            Set("qData", new VariableObjectView());
        }

    }
}
