/*
 * The variable list layout, holding the variable view list under qVariableList. The attribute
 * pairs it with VariableListProperties.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableListProperties")]
    public interface IVariableListLayout : IGenericObjectListLayout, IGenericObjectLayout, IAbstractStructure
    {
        [JsonProperty("qVariableList")]
        VariableObjectViewList VariableList { get; set; }

    }
}
