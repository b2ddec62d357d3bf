/*
 * Serializable group with a label and member list, keeping each value in the inherited keyed store
 * under the same key as its JSON property name, and marked as the layout for NxGroupDef.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.NxGroupDef")]
    public class NxGroup : AbstractStructure, INxGroup
    {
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

        public NxGroup()
        {
            // Seeds qMembers with an empty sequence so Members is defined before any members are
            // assigned.
            Set("qMembers", Enumerable.Empty<NxGroupMember>());
        }

    }
}
