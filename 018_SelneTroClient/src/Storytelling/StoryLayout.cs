namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryLayout"/>, read and written by its JSON names.
	/// </summary>
	public class StoryLayout : GenericObjectLayout, IStoryLayout
	{
		[JsonProperty("rank")]
		public float Rank
		{
			get { return Get<float>("rank"); }
			set { Set("rank", value); }
		}

		/// <summary>
		/// The layout holds the thumbnail as a container, while StoryProperties uses the Def type
		/// under the same key.
		/// </summary>
		[JsonProperty("thumbnail")]
		public StaticContentUrlContainer Thumbnail
		{
			get { return Get<StaticContentUrlContainer>("thumbnail"); }
			set { Set("thumbnail", value); }
		}

		[JsonProperty("qChildList")]
		public StoryChildList ChildList
		{
			get { return Get<StoryChildList>("qChildList"); }
			set { Set("qChildList", value); }
		}

		/// <summary>
		/// qMeta here pairs with qMetaDef in StoryProperties.
		/// </summary>
		[JsonProperty("qMeta")]
		public MetaAttributes Meta
		{
			get { return Get<MetaAttributes>("qMeta"); }
			set { Set("qMeta", value); }
		}
	}
}
