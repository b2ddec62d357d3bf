/*
 * Extends the engine's bookmark list with typed items, each a SnapshotObjectViewListContainer read
 * from "qItems"; it is paired by string with SnapshotObjectViewListDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotObjectViewListDef")]
	public interface ISnapshotObjectViewList : Garvovex.Engine.IBookmarkList, IAbstractStructure {
		/// <summary>
		/// Available list items
		/// </summary>
		[JsonProperty("qItems")]
		IEnumerable<SnapshotObjectViewListContainer> Items {
			get; set;
		}

	}
	
}
