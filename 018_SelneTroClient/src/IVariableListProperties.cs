/*
 * The variable list properties, holding the variable view list definition under qVariableListDef.
 * The attribute pairs them with VariableListLayout.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.VariableListLayout")]
    public interface IVariableListProperties : IGenericObjectListProperties, IGenericObjectProperties, IAbstractStructure
    {
        [JsonProperty("qVariableListDef")]
        VariableObjectViewListDef VariableListDef { get; set; }

    }
}
