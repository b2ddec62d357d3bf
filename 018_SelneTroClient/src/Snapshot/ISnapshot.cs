namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
    using System;
    using System.Threading.Tasks;
    using Garvovex.Engine.Communication;
    
    /// <summary>
    /// Snapshot object.
    /// </summary>
    [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
    public interface ISnapshot:IGenericBookmark
    {
        /// <summary>
        /// Gets or sets the properties object.
        /// </summary>
        SnapshotProperties Properties{ get; set;}

		/// <summary>
		/// Title of the snapshot
		/// </summary>
		[Obsolete("Use layout reference: Layout.Title")]
		string Title{ get;}

		/// <summary>
		/// ID of the sheet the snapshotted object resides on
		/// </summary>
		[Obsolete("Use layout reference: Layout.SheetId")]
		string SheetId{ get;}

		/// <summary>
		/// Information needed to render the snapshot (columns, data as string values)
		/// </summary>
		[Obsolete("Use layout reference: Layout.SnapshotData")]
		SnapshotData SnapshotData{ get;}

        /// <summary>
        /// Type of the source visualization
        /// </summary>
		[Obsolete("Use layout reference: Layout.VisualizationType")]
		string VisualizationType{ get;}

        /// <summary>
        /// Timestamp of the source visualization
        /// </summary>
		[Obsolete("Use layout reference: Layout.Timestamp")]
		float Timestamp{ get;}

        /// <summary>
        /// ID of the snapshot source object
        /// </summary>
		[Obsolete("Use layout reference: Layout.SourceObjectId")]
		string SourceObjectId{ get;}

        /// <summary>
        /// True if the Snapshot object is a clone
        /// </summary>
		[Obsolete("Use layout reference: Layout.IsClone")]
		bool IsClone{ get;}

		/// <summary>
		/// Meta field inherited from NxGenericBookmark
		/// </summary>
		[Obsolete("Use layout reference: Layout.Meta")]
		MetaAttributes MetaAttributes{ get;}

        /// <summary>
        /// Info field inherited from NxGenericBookmark
        /// </summary>
		[Obsolete("Use layout reference: Layout.Info")]
		NxInfo NxInfo{ get;}

		/// <summary>
		/// NxBookmark
		/// </summary>
		[Obsolete("Use layout reference: Layout.Bookmark")]
		NxBookmark NxBookmark{ get;}

		/// <summary>
		/// Garvovex connection
		/// </summary>
		[Obsolete("Use layout reference: Layout.Session")]
		GarvovexConnection GarvovexConnection{ get;}

        /// <summary>
        /// Gets a Snapshot objects's properties as an async Task.
        /// </summary>
        /// <returns>
        /// Snapshot object properties.
        /// </returns>
        Task<SnapshotProperties> GetPropertiesAsync();

		/// <summary>
		/// Fetches the current layout from the engine; the Layout property below holds the layout
		/// as last read rather than a fresh request.
		/// </summary>
		Task<SnapshotLayout> GetLayoutAsync();

		/// <summary>
		/// Returns the snapshot layout
		/// </summary>
		SnapshotLayout Layout { get; }
    }
}
