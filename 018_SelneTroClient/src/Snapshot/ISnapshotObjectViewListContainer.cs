/*
 * Wraps one snapshot list entry as a container entry whose "qData" carries the SnapshotObjectView;
 * unlike its neighbours it has no layout or properties pairing attribute.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	public interface ISnapshotObjectViewListContainer : INxContainerEntry, IAbstractStructure {
		/// <summary>
		/// bookmark list item data
		/// </summary>
		[JsonProperty("qData")]
		SnapshotObjectView Data {
			get; set;
		}

	}
	
}
