namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using System;

	/// <summary>
	/// The structure of <see cref="ISnapshotObjectViewListContainer"/>, read and written by its JSON names.
	/// </summary>
	public class SnapshotObjectViewListContainer : NxContainerEntry, ISnapshotObjectViewListContainer
	{
		[JsonProperty("qData")]
		public SnapshotObjectView Data
		{
			get { return Get<SnapshotObjectView>("qData"); }
			set { Set("qData", value); }
		}
	}
}
