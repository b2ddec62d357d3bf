/*
 * Records the size and data-table measures of the object that a snapshot captures. The constructor
 * seeds "size" with a new SnapshotObjectSize so that Size is ready to use. The row count and table
 * height are ints, unlike most other snapshot values, which are floats, and the constructor leaves
 * them unseeded.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System;

namespace SelneTro.Client.Snapshot
{

    [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Snapshot.SnapshotObjectDef")]
    public class SnapshotObject : AbstractStructure, ISnapshotObject
    {
        public  SnapshotObject() : base()
        {
            Set<SnapshotObjectSize>("size", new SnapshotObjectSize());
        }

        [JsonProperty("size")]
        public SnapshotObjectSize Size
        {
            get { return Get<SnapshotObjectSize>("size"); }
            set { Set<SnapshotObjectSize>("size", value); }
        }

        /// <summary>
        /// DataTableRowCount and DataTableHeight are independent keys; neither is computed from the
        /// other here.
        /// </summary>
        [JsonProperty("dataTableRowCount")]
        public int DataTableRowCount
        {
            get { return Get<int>("dataTableRowCount"); }
            set { Set<int>("dataTableRowCount", value); }
        }

        [JsonProperty("dataTableHeight")]
        public int DataTableHeight
        {
            get { return Get<int>("dataTableHeight"); }
            set { Set<int>("dataTableHeight", value); }
        }
    }
}
