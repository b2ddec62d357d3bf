/*
 * Serializable hierarchy node holding an id, a label and a member list, each kept in the inherited
 * keyed store under its JSON property name. It has the same label and member shape as NxGroup,
 * plus qId.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    public class NxGroupHierarchy : AbstractStructure, INxGroupHierarchy
    {
        [JsonProperty("qId")]
        public string Id
        {
            get { return Get<string>("qId"); }
            set { Set("qId", value); }
        }

        [JsonProperty("qLabel")]
        public string Label
        {
            get { return Get<string>("qLabel"); }
            set { Set("qLabel", value); }
        }

        [JsonProperty("qMembers")]
        public IEnumerable<NxGroupMember> Members
        {
            get { return Get<IEnumerable<NxGroupMember>>("qMembers"); }
            set { Set("qMembers", value); }
        }

        public NxGroupHierarchy()
        {
            // Only qMembers gets a default, an empty sequence; Id and Label stay unset until
            // assigned or deserialized.
            Set("qMembers", Enumerable.Empty<NxGroupMember>());
        }

    }
}
