/*
 * Meta attributes as read back for an object. They add a title, description, annotation and a tag
 * sequence to the engine's meta type, each under a lowercase JSON key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface IMetaAttributes : INxMeta, IAbstractStructure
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
