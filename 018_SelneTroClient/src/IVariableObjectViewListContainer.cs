/*
 * One variable list item, holding its VariableObjectView under qData.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface IVariableObjectViewListContainer : INxVariableListItem, IAbstractStructure
    {
        [JsonProperty("qData")]
        VariableObjectView Data { get; set; }

    }
}
