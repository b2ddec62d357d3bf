namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideObjectView"/>, read and written by its JSON names.
	/// </summary>
	public class SlideObjectView : JsonObject, ISlideObjectView
	{
		[JsonProperty("rank")]
		public float Rank
		{
			get { return Get<float>("rank"); }
			set { Set("rank", value); }
		}
	}
}
