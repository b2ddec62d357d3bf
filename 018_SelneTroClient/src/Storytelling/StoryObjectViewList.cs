namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryObjectViewList"/>, read and written by its JSON names.
	/// </summary>
	public class StoryObjectViewList : AppObjectList, IStoryObjectViewList
	{
		[JsonProperty("qItems")]
		public IEnumerable<StoryObjectViewListContainer> Items
		{
			get { return Get<IEnumerable<StoryObjectViewListContainer>>("qItems"); }
			set { Set("qItems", value); }
		}
	}
}
