namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryObjectView"/>, read and written by its JSON names.
	/// </summary>
	public class StoryObjectView : JsonObject, IStoryObjectView
	{
		[JsonProperty("rank")]
		public float Rank
		{
			get { return Get<float>("rank"); }
			set { Set("rank", value); }
		}

		[JsonProperty("description")]
		public string Description
		{
			get { return Get<string>("description"); }
			set { Set("description", value); }
		}

		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}
	}
}
