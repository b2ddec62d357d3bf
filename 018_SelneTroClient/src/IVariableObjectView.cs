/*
 * The per-variable view in a variable list, read back with a tag sequence under tags.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableObjectViewDef")]
    public interface IVariableObjectView : IJsonObject, IAbstractStructure
    {
        [JsonProperty("tags")]
        IEnumerable<string> Tags { get; set; }

    }
}
