/*
 * Forms the top of the snapshot state tree. It nests a SnapshotObject, a SnapshotContent and a
 * parent SnapshotObjectSize, and keeps the zoom flag, element ratio, scroll position and vertical
 * scroll width as flat values. All of these sit in the keyed store of AbstractStructure. Creating
 * one builds the whole default tree, because each nested constructor seeds its own children, down
 * to the map rectangle of SnapshotChartData.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{

    /// <summary>
    /// Definition of SnapshotDataDef
    /// </summary>
    [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotDataDef")]
    public class SnapshotData : AbstractStructure, ISnapshotData
    {
        public  SnapshotData() : base()
        {
            Set<SnapshotObject>("object", new SnapshotObject());
            Set<SnapshotContent>("content", new SnapshotContent());
            // The parent entry uses SnapshotObjectSize, the same type that the object and the
            // content use for their own size.
            Set<SnapshotObjectSize>("parent", new SnapshotObjectSize());
        }

        [JsonProperty("object")]
        public SnapshotObject Object
        {
            get { return Get<SnapshotObject>("object"); }
            set { Set<SnapshotObject>("object", value); }
        }

        [JsonProperty("content")]
        public SnapshotContent Content
        {
            get { return Get<SnapshotContent>("content"); }
            set { Set<SnapshotContent>("content", value); }
        }

        [JsonProperty("parent")]
        public SnapshotObjectSize Parent
        {
            get { return Get<SnapshotObjectSize>("parent"); }
            set { Set<SnapshotObjectSize>("parent", value); }
        }

        /// <summary>
        /// Unlike the three nested keys, the constructor does not seed these scalar keys.
        /// </summary>
        [JsonProperty("isZoomed")]
        public bool IsZoomed
        {
            get { return Get<bool>("isZoomed"); }
            set { Set<bool>("isZoomed", value); }
        }

        [JsonProperty("elementRatio")]
        public float ElementRatio
        {
            get { return Get<float>("elementRatio"); }
            set { Set<float>("elementRatio", value); }
        }

        [JsonProperty("scrollTopPercent")]
        public float ScrollTopPercent
        {
            get { return Get<float>("scrollTopPercent"); }
            set { Set<float>("scrollTopPercent", value); }
        }

        [JsonProperty("verticalScrollWidth")]
        public float VerticalScrollWidth
        {
            get { return Get<float>("verticalScrollWidth"); }
            set { Set<float>("verticalScrollWidth", value); }
        }        
    }
}
