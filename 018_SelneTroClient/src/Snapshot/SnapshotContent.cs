/*
 * Groups two nested structures of a snapshot, chart settings and object size, in the keyed store
 * of AbstractStructure. The constructor seeds "chartData" and "size" with new instances, so
 * ChartData and Size return objects on a new instance. SnapshotChartData's constructor in turn
 * seeds its own map rectangle.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{

    [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotContentDef")]
    public class SnapshotContent : AbstractStructure, ISnapshotContent
    {
        public  SnapshotContent() : base()
        {
            Set<SnapshotChartData>("chartData", new SnapshotChartData());
            Set<SnapshotObjectSize>("size", new SnapshotObjectSize());
        }

        [JsonProperty("chartData")]
        public SnapshotChartData ChartData
        {
            get { return Get<SnapshotChartData>("chartData"); }
            set { Set<SnapshotChartData>("chartData", value); }
        }

        [JsonProperty("size")]
        public SnapshotObjectSize Size
        {
            get { return Get<SnapshotObjectSize>("size"); }
            set { Set<SnapshotObjectSize>("size", value); }
        }
    }
}
