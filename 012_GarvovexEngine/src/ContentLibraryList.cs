/*
 * Exposes a list of content library items kept in AbstractStructure's keyed store, with Items read
 * and written through Get and Set under qItems.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    public class ContentLibraryList : AbstractStructure, IContentLibraryList
    {
        [JsonProperty("qItems")]
        public IEnumerable<ContentLibraryListItem> Items
        {
            get { return Get<IEnumerable<ContentLibraryListItem>>("qItems"); }
            set { Set<IEnumerable<ContentLibraryListItem>>("qItems", value); }
        }

        public ContentLibraryList()
        {
          // Seeding qItems means reading Items before any assignment gives an empty sequence.
          Set<IEnumerable<ContentLibraryListItem>>("qItems", Enumerable.Empty<ContentLibraryListItem>());
        }
    }
}
