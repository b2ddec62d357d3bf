/*
 * Exposes a snapshot list object's bookmark list definition, stored under the "qBookmarkListDef"
 * key through the inherited Get and Set accessors. Reads follow the extension link: when ExtendsId
 * is set, the getter returns the definition from the extended object's properties, viewed as
 * SnapshotListProperties. The constructor stores an empty definition, so the first local read has
 * a value.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{
    /// <summary>Properties for the snapshot list.</summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Snapshot.SnapshotListLayout")]
    public class SnapshotListProperties : GenericObjectProperties, ISnapshotListProperties
    {
        /// <summary>Gets or sets the bookmark list def.</summary>
        /// <value>The bookmark list def.</value>
        [JsonProperty("qBookmarkListDef")]
        public SnapshotObjectViewListDef BookmarkListDef
        {
            get
            {
                // A null, empty or whitespace-only ExtendsId all count as no extension, so the
                // local value is read.
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return Get<SnapshotObjectViewListDef>("qBookmarkListDef");
                }
                else
                    return ((AbstractStructure)ExtendsObject.Properties).As<SnapshotListProperties>().BookmarkListDef;
            }
            // Writes go only to this object's own store, even when ExtendsId is set.
            set
            {
                Set<SnapshotObjectViewListDef>("qBookmarkListDef", value);
            }
        }
        
        /// <summary>Initializes a new instance of the <see cref="SnapshotListProperties" /> class.</summary>
        public SnapshotListProperties()
        {
            Set<SnapshotObjectViewListDef>("qBookmarkListDef", new SnapshotObjectViewListDef());            
        }
    }
}
