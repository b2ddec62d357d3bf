/*
 * Exposes a list of container entries kept in AbstractStructure's keyed store under qItems, and is
 * marked as the layout for DimensionListDef.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.DimensionListDef")]
    public class DimensionList : AbstractStructure, IDimensionList
    {
        [JsonProperty("qItems")]
        public IEnumerable<NxContainerEntry> Items
        {
            get { return Get<IEnumerable<NxContainerEntry>>("qItems"); }
            set { Set<IEnumerable<NxContainerEntry>>("qItems", value); }
        }

        public DimensionList()
        {
          // Seeding qItems means Items yields an empty sequence until a value is assigned.
          Set<IEnumerable<NxContainerEntry>>("qItems", Enumerable.Empty<NxContainerEntry>());
        }
    }
}
