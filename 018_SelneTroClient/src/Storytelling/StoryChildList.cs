namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryChildList"/>, read and written by its JSON names.
	/// </summary>
	public class StoryChildList : ChildList, IStoryChildList
	{
		[JsonProperty("qItems")]
		public IEnumerable<StoryChildListContainer> Items
		{
			get { return Get<IEnumerable<StoryChildListContainer>>("qItems"); }
			set { Set("qItems", value); }
		}
	}
}
