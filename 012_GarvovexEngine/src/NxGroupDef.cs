/*
 * Describes a group definition: member class, object type, group type, label, an orphan-group flag
 * and a list of group and object id pairs. Every property reads and writes the inherited keyed
 * store under the same key as its JSON name, and the class is marked as the properties for
 * NxGroup. The constructor seeds object type, group type and member ids, while Class, Label and
 * IncludeOrphanGroups are left for callers or deserialization to set.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [PropertiesFor("Garvovex.Engine.NxGroup")]
    public class NxGroupDef : AbstractStructure, INxGroupDef
    {
        [JsonProperty("qClass")]
        public NxGroupMemberClass Class
        {
            get { return Get<NxGroupMemberClass>("qClass"); }
            set { Set("qClass", value); }
        }

        [JsonProperty("qObjectType")]
        public string ObjectType
        {
            get { return Get<string>("qObjectType"); }
            set { Set("qObjectType", value); }
        }

        [JsonProperty("qGroupType")]
        public string GroupType
        {
            get { return Get<string>("qGroupType"); }
            set { Set("qGroupType", value); }
        }

        [JsonProperty("qLabel")]
        public string Label
        {
            get { return Get<string>("qLabel"); }
            set { Set("qLabel", value); }
        }

        [JsonProperty("qIncludeOrphanGroups")]
        public bool IncludeOrphanGroups
        {
            get { return Get<bool>("qIncludeOrphanGroups"); }
            set { Set("qIncludeOrphanGroups", value); }
        }

        [JsonProperty("qMemberIds")]
        public IEnumerable<NxGroupObjectId> MemberIds
        {
            get { return Get<IEnumerable<NxGroupObjectId>>("qMemberIds"); }
            set { Set("qMemberIds", value); }
        }

        public NxGroupDef()
        {
            // Defaults the object type to "bookmark" and the group type to "objectgroup"; callers
            // can overwrite either after construction.
            Set("qObjectType", "bookmark");
            Set("qGroupType", "objectgroup");
            // Seeds qMemberIds with an empty sequence so MemberIds is defined before any ids are
            // added.
            Set("qMemberIds", Enumerable.Empty<NxGroupObjectId>());
        }
    }
}
