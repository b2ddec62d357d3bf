/*
 * Holds a snapshotted object's size plus its data table row count and height, both ints, as the
 * layout side paired with SnapshotObjectDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotObjectDef")]
	public interface ISnapshotObject : IAbstractStructure {
		/// <summary>
		/// Size nests the w/h SnapshotObjectSize shape.
		/// </summary>
		[JsonProperty("size")]
		SnapshotObjectSize Size {
			get; set;
		}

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
