/*
 * Holds bookmark container entries under the qItems key, stored through the inherited Get and Set
 * in the same layout as the app object list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass, LayoutFor("Garvovex.Engine.BookmarkListDef")]
    public class BookmarkList : AbstractStructure, IBookmarkList
    {
        [JsonProperty("qItems")]
        public IEnumerable<NxContainerEntry> Items
        {
            get => Get<IEnumerable<NxContainerEntry>>("qItems");
            set => Set("qItems", value);
        }

        public BookmarkList()
        {
            // Seeds an empty sequence so a new list already has a qItems value.
            Set("qItems", Enumerable.Empty<NxContainerEntry>());
        }
    }
}
