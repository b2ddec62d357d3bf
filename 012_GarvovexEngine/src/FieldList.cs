/*
 * Exposes a list of field descriptions kept in AbstractStructure's keyed store under qItems, and
 * is marked as the layout for FieldListDef.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.FieldListDef")]
    public class FieldList : AbstractStructure, IFieldList
    {
        [JsonProperty("qItems")]
        public IEnumerable<NxFieldDescription> Items
        {
            get { return Get<IEnumerable<NxFieldDescription>>("qItems"); }
            set { Set<IEnumerable<NxFieldDescription>>("qItems", value); }
        }

        public FieldList()
        {
          // Seeding qItems means Items yields an empty sequence until a value is assigned.
          Set<IEnumerable<NxFieldDescription>>("qItems", Enumerable.Empty<NxFieldDescription>());
        }
    }
}
