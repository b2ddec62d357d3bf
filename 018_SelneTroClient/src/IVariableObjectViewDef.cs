/*
 * The definition for the variable view. Its tags key is a single string, not a sequence.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.VariableObjectView")]
    public interface IVariableObjectViewDef : IJsonObject, IAbstractStructure
    {
        [JsonProperty("tags")]
        string Tags { get; set; }

    }
}
