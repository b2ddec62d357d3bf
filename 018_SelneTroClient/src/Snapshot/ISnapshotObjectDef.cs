/*
 * Properties-side twin of ISnapshotObject with the same "size", "dataTableRowCount" and
 * "dataTableHeight" keys, where Size is SnapshotObjectSizeDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotObject")]
	public interface ISnapshotObjectDef : IAbstractStructure {
		[JsonProperty("size")]
		SnapshotObjectSizeDef Size {
			get; set;
		}

		/// <summary>
		/// Row count and height are ints on both sides of the pair.
		/// </summary>
		[JsonProperty("dataTableRowCount")]
		int DataTableRowCount {
			get; set;
		}

		[JsonProperty("dataTableHeight")]
		int DataTableHeight {
			get; set;
		}

	}
	
}
