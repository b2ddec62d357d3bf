/*
 * Describes the chart's map area as x, y, width and height floats in the keyed store of
 * AbstractStructure. Unlike the other snapshot structures, it declares no constructor and seeds no
 * entries. SnapshotChartData creates one for its "mapRect" key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{

    [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotMapRectDef")]
    public class SnapshotMapRect : AbstractStructure, ISnapshotMapRect
    {
        [JsonProperty("x")]
        public float X
        {
            get { return Get<float>("x"); }
            set { Set<float>("x", value); }
        }
        [JsonProperty("width")]
        public float Width
        {
            get { return Get<float>("width"); }
            set { Set<float>("width", value); }
        }
        [JsonProperty("y")]
        public float Y
        {
            get { return Get<float>("y"); }
            set { Set<float>("y", value); }
        }
        [JsonProperty("height")]
        public float Height
        {
            get { return Get<float>("height"); }
            set { Set<float>("height", value); }
        }        
    }
}
