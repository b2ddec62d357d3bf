/*
 * Adds to the generic object properties the definition of the snapshot bookmark list under
 * "qBookmarkListDef", paired with SnapshotListLayout, whose "qBookmarkList" holds the listed
 * items.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotListLayout")]
	public interface ISnapshotListProperties : IGenericObjectProperties, IAbstractStructure {
		[JsonProperty("qBookmarkListDef")]
		SnapshotObjectViewListDef BookmarkListDef {
			get; set;
		}

	}
	
}
