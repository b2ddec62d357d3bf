/*
 * Holds a snapshot's chart view settings as entries in the keyed store of AbstractStructure rather
 * than in fields: scroll offsets, discrete spacing, axis offset and bounds, rotation, a mini-chart
 * flag and a nested map rectangle. Each property getter and setter calls Get<T> or Set<T> with the
 * same key string that its JsonProperty attribute names, so renaming a key means changing both
 * strings together. The constructor places a new SnapshotMapRect under "mapRect" so that the
 * nested rectangle exists before any caller reads MapRect.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{

    [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotChartDataDef")]
    public class SnapshotChartData : AbstractStructure, ISnapshotChartData
    {
        public SnapshotChartData() : base()
        {
            Set<SnapshotMapRect>("mapRect", new SnapshotMapRect());
        }

        [JsonProperty("legendScrollOffset")]
        public float LegendScrollOffset
        {
            get { return Get<float>("legendScrollOffset"); }
            set { Set<float>("legendScrollOffset", value); }
        }

        [JsonProperty("scrollOffset")]
        public float ScrollOffset
        {
            get { return Get<float>("scrollOffset"); }
            set { Set<float>("scrollOffset", value); }
        }

        [JsonProperty("discreteSpacing")]
        public float DiscreteSpacing
        {
            get { return Get<float>("discreteSpacing"); }
            set { Set<float>("discreteSpacing", value); }
        }

        [JsonProperty("axisInnerOffset")]
        public float AxisInnerOffset
        {
            get { return Get<float>("axisInnerOffset"); }
            set { Set<float>("axisInnerOffset", value); }
        }

        [JsonProperty("hasMiniChart")]
        public bool HasMiniChart
        {
            get { return Get<bool>("hasMiniChart"); }
            set { Set<bool>("hasMiniChart", value); }
        }

        /// <summary>
        /// The X and Y bounds are four separate keys, so setting a minimum leaves the matching
        /// maximum unchanged.
        /// </summary>
        [JsonProperty("xAxisMin")]
        public float XAxisMin
        {
            get { return Get<float>("xAxisMin"); }
            set { Set<float>("xAxisMin", value); }
        }

        [JsonProperty("xAxisMax")]
        public float XAxisMax
        {
            get { return Get<float>("xAxisMax"); }
            set { Set<float>("xAxisMax", value); }
        }

        [JsonProperty("yAxisMin")]
        public float YAxisMin
        {
            get { return Get<float>("yAxisMin"); }
            set { Set<float>("yAxisMin", value); }
        }

        [JsonProperty("yAxisMax")]
        public float YAxisMax
        {
            get { return Get<float>("yAxisMax"); }
            set { Set<float>("yAxisMax", value); }
        }

        /// <summary>
        /// Assigning MapRect writes under the same "mapRect" key that the constructor seeded.
        /// </summary>
        [JsonProperty("mapRect")]
        public SnapshotMapRect MapRect
        {
            get { return Get<SnapshotMapRect>("mapRect"); }
            set { Set<SnapshotMapRect>("mapRect", value); }
        }

        [JsonProperty("rotation")]
        public float Rotation
        {
            get { return Get<float>("rotation"); }
            set { Set<float>("rotation", value); }
        }
    }
}
