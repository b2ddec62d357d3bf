using Garvovex.Engine;
using System;
using Newtonsoft.Json;

namespace SelneTro.Client.Storytelling
{
	/// <summary>
	/// The structure of <see cref="IStoryObjectViewListDef"/>, read and written by its JSON names.
	/// </summary>
	public class StoryObjectViewListDef : AppObjectListDef, IStoryObjectViewListDef
	{
		[JsonProperty("qData")]
		public StoryObjectViewDef Data
		{
			get { return Get<StoryObjectViewDef>("qData"); }
			set { Set("qData", value); }
		}

		[JsonProperty("qType")]
		public string Type
		{
			get { return Get<string>("qType"); }
			set { Set("qType", value); }
		}
	}
}
