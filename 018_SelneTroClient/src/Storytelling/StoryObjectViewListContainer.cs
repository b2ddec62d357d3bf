namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryObjectViewListContainer"/>, read and written by its JSON names.
	/// </summary>
	public class StoryObjectViewListContainer : NxContainerEntry, IStoryObjectViewListContainer
	{
		[JsonProperty("qData")]
		public StoryObjectView Data
		{
			get { return Get<StoryObjectView>("qData"); }
			set { Set("qData", value); }
		}
	}
}
