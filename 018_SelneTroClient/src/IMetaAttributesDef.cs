/*
 * The definition counterpart of MetaAttributes, with the same four JSON keys and types. The
 * attribute ties it to MetaAttributes, so renaming a key here but not there leaves the two sides
 * out of step.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.MetaAttributes")]
    public interface IMetaAttributesDef : INxMetaDef, IAbstractStructure
    {
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("description")]
        string Description { get; set; }
        [JsonProperty("tags")]
        IEnumerable<string> Tags { get; set; }
        [JsonProperty("annotation")]
        string Annotation { get; set; }

    }
}
