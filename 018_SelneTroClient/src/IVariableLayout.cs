/*
 * The variable layout, extended with a tag sequence under tags. The attribute pairs it with
 * VariableProperties.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableProperties")]
    public interface IVariableLayout : IGenericVariableLayout, IAbstractStructure
    {
        [JsonProperty("tags")]
        IEnumerable<string> Tags { get; set; }

    }
}
