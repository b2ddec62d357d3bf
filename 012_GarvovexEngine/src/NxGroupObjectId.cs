/*
 * Serializable pairing of a group id and an object id, each kept in the inherited keyed store
 * under its JSON property name; NxGroupDef uses this type for its member id list.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    public class NxGroupObjectId : AbstractStructure, INxGroupObjectId
    {
        [JsonProperty("qGroupId")]
        public string GroupId
        {
            get { return Get<string>("qGroupId"); }
            set { Set("qGroupId", value); }
        }

        [JsonProperty("qObjectId")]
        public string ObjectId
        {
            get { return Get<string>("qObjectId"); }
            set { Set("qObjectId", value); }
        }

        public NxGroupObjectId()
        {
            // Both keys are written at construction, so neither is left unset when the object is
            // serialized.
            Set("qGroupId", "");
            Set("qObjectId", "");
        }
    }
}
