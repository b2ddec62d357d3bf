/*
 * Adds to the generic object layout a bookmark list of snapshot entries under "qBookmarkList",
 * paired with SnapshotListProperties.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotListProperties")]
	public interface ISnapshotListLayout : IGenericObjectLayout, IAbstractStructure {
		/// <summary>
		/// The entries themselves are reached through SnapshotObjectViewList.Items.
		/// </summary>
		[JsonProperty("qBookmarkList")]
		SnapshotObjectViewList BookmarkList {
			get; set;
		}

	}
	
}
