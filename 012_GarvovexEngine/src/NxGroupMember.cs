/*
 * Serializable group member holding one object id in the inherited keyed store under qObjectId,
 * which the constructor initializes to a string.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    public class NxGroupMember : AbstractStructure, INxGroupMember
    {
        [JsonProperty("qObjectId")]
        public string ObjectId
        {
            get { return Get<string>("qObjectId"); }
            set { Set("qObjectId", value); }
        }

        public NxGroupMember()
        {
            Set("qObjectId", "");
        }

    }
}
