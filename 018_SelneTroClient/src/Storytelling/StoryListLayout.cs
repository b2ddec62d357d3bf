namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryListLayout"/>, read and written by its JSON names.
	/// </summary>
	public class StoryListLayout : GenericObjectLayout, IStoryListLayout
	{
		[JsonProperty("qAppObjectList")]
		public StoryObjectViewList AppObjectList
		{
			get { return Get<StoryObjectViewList>("qAppObjectList"); }
			set { Set("qAppObjectList", value); }
		}
	}
}
