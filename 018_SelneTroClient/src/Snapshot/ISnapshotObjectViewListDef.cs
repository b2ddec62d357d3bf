/*
 * Defines the snapshot bookmark list on the properties side, giving the per-item data definition
 * under "qData" and a type string under "qType".
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotObjectViewList")]
	public interface ISnapshotObjectViewListDef : IBookmarkListDef, IAbstractStructure {
		/// <summary>
		/// bookmark list item data
		/// </summary>
		[JsonProperty("qData")]
		SnapshotObjectViewDef Data {
			get; set;
		}
		/// <summary>
		/// Type is a free string, and this interface does not limit its values.
		/// </summary>
		[JsonProperty("qType")]
		string Type {
			get; set;
		}

	}
	
}
