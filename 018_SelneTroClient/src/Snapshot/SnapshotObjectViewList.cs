/*
 * Extends the engine's BookmarkList and keeps its snapshot entries under "qItems". The constructor
 * passes Enumerable.Empty, so Items returns an empty sequence on a new instance instead of leaving
 * the key unset.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Snapshot
{

    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotObjectViewListDef")]
    public class SnapshotObjectViewList : Garvovex.Engine.BookmarkList, ISnapshotObjectViewList
    {
        public SnapshotObjectViewList() : base()        {
            Set<IEnumerable<SnapshotObjectViewListContainer>>("qItems", Enumerable.Empty<SnapshotObjectViewListContainer>());
        }

        /// <summary>
        /// Items is typed as IEnumerable, which has no add method, so changing the entries means
        /// assigning a whole new sequence through the setter.
        /// </summary>
        [JsonProperty("qItems")]
        public IEnumerable<SnapshotObjectViewListContainer> Items
        {
            get { return Get<IEnumerable<SnapshotObjectViewListContainer>>("qItems"); }
            set { Set<IEnumerable<SnapshotObjectViewListContainer>>("qItems", value); }
        }
    }   
}
