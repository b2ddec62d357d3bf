namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideLayout"/>, read and written by its JSON names.
	/// </summary>
	public class SlideLayout : GenericObjectLayout, ISlideLayout
	{
		[JsonProperty("rank")]
		public float Rank
		{
			get { return Get<float>("rank"); }
			set { Set("rank", value); }
		}

		[JsonProperty("qChildList")]
		public SlideChildList ChildList
		{
			get { return Get<SlideChildList>("qChildList"); }
			set { Set("qChildList", value); }
		}
	}
}
