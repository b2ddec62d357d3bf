/*
 * Exposes a list of container entries kept in AbstractStructure's keyed store through Get and Set,
 * and is marked as the layout for ChildListDef.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.ChildListDef")]
    public class ChildList : AbstractStructure, IChildList
    {
        [JsonProperty("qItems")]
        public IEnumerable<NxContainerEntry> Items
        {
            get { return Get<IEnumerable<NxContainerEntry>>("qItems"); }
            set { Set<IEnumerable<NxContainerEntry>>("qItems", value); }
        }

        public ChildList()
        {
          // Seeding qItems means Items yields an empty sequence before any assignment.
          Set<IEnumerable<NxContainerEntry>>("qItems", Enumerable.Empty<NxContainerEntry>());
        }
    }
}
