/*
 * Exposes a measure list's container entries as Items, which reads and writes through the base
 * structure's Get and Set under the key qItems, the same name used in JSON.
 */
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass, LayoutFor("Garvovex.Engine.MeasureListDef")]
    public class MeasureList : AbstractStructure, IMeasureList
    {
        [JsonProperty("qItems")]
        public System.Collections.Generic.IEnumerable<NxContainerEntry> Items { get { return Get<System.Collections.Generic.IEnumerable<NxContainerEntry>>("qItems"); } set { Set("qItems", value); } }

        public MeasureList() {
            // Seeding qItems here means a freshly built list starts with an empty entry sequence.
            Set("qItems", Enumerable.Empty<NxContainerEntry>());
        }
    }
}
