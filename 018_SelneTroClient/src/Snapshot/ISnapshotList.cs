namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using Garvovex.Engine.Communication;
    
    /// <summary>
    /// SnapshotList object.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	public interface ISnapshotList:IGenericObject
    {
		/// <summary>
		/// Setting this replaces the properties object; the deprecated getters below are read from
		/// the layout instead.
		/// </summary>
		SnapshotListProperties Properties { get; set; }

        /// <summary>
        /// Gets the  Info.
        /// </summary>
		[Obsolete("Use layout reference: Layout.Info")]
		NxInfo NxInfo{ get;}

		/// <summary>
		/// Gets the NxMeta object.
		/// </summary>
		[Obsolete("Use layout reference: Layout.Meta")]
		NxMeta NxMeta { get; }

		/// <summary>
		/// Gets the NxLayoutErrors.
		/// </summary>
		[Obsolete("Use layout reference: Layout.Error")]
		NxLayoutErrors NxLayoutErrors { get;}

		/// <summary>
		/// Gets the NxSelectionInfo.
		/// </summary>
		[Obsolete("Use layout reference: Layout.SelectionInfo")]
		NxSelectionInfo NxSelectionInfo{get;}

		/// <summary>
		/// Garvovex Connection
		/// </summary>
		[Obsolete("Use layout reference: Layout.Session")]
		GarvovexConnection GarvovexConnection { get;}

		/// <summary>
		/// Snapshots contained by the list
		/// </summary>
		[Obsolete("Use layout reference: Layout.BookmarkList.Items")]
		IEnumerable<SnapshotObjectViewListContainer> Items { get; }

		/// <summary>
		/// Fetch properties and layout from the engine as tasks; Layout holds the last layout read
		/// rather than a fresh request.
		/// </summary>
		Task<SnapshotListProperties> GetPropertiesAsync ();
		/// <summary>
		/// The deprecated Items getter corresponds to Layout.BookmarkList.Items from this layout.
		/// </summary>
		Task<SnapshotListLayout> GetLayoutAsync ();

		/// <summary>
		/// Returns the snapshot list layout
		/// </summary>
		SnapshotListLayout Layout { get; }
	}
}
