/*
 * Exposes a media list's items as Items, which reads and writes through the base structure's Get
 * and Set under the key qItems, matching its JSON name.
 */
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass, LayoutFor("Garvovex.Engine.MediaListDef")]
    public class MediaList : AbstractStructure, IMediaList
    {
        [JsonProperty("qItems")]
        public System.Collections.Generic.IEnumerable<MediaListItem> Items { get { return Get<System.Collections.Generic.IEnumerable<MediaListItem>>("qItems"); } set { Set("qItems", value); } }

        public MediaList() {
            // Seeding qItems here gives a freshly built list an empty item sequence.
            Set("qItems", Enumerable.Empty<MediaListItem>());
        }
    }
}
