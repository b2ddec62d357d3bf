/*
 * Extends GenericObjectLayout with one entry, "qBookmarkList", which holds the list of snapshots.
 * The constructor seeds that entry with a new SnapshotObjectViewList whose items start empty, so
 * BookmarkList returns an object on a new layout.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{

    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotListProperties")]
    public class SnapshotListLayout : GenericObjectLayout, ISnapshotListLayout
    {
        public SnapshotListLayout() : base()
        {
            Set<SnapshotObjectViewList>("qBookmarkList", new SnapshotObjectViewList() );
        }

        /// <summary>
        /// The property BookmarkList maps to the JSON key qBookmarkList, so serialized output uses
        /// the key as written.
        /// </summary>
        [JsonProperty("qBookmarkList")]
        public SnapshotObjectViewList BookmarkList
        {
            get { return Get<SnapshotObjectViewList>("qBookmarkList"); }
            set { Set<SnapshotObjectViewList>("qBookmarkList", value); }
        }
    }    
}
