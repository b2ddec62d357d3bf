/*
 * The variable properties, extended with a tag sequence under the same tags key that
 * VariableLayout carries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.VariableLayout")]
    public interface IVariableProperties : IGenericVariableProperties, IAbstractStructure
    {
        [JsonProperty("tags")]
        IEnumerable<string> Tags { get; set; }

    }
}
