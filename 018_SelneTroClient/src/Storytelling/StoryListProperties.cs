namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryListProperties"/>, read and written by its JSON names.
	/// </summary>
	public class StoryListProperties : GenericObjectProperties, IStoryListProperties
	{
		[JsonProperty("qAppObjectListDef")]
		public StoryObjectViewListDef AppObjectListDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StoryObjectViewListDef>("qAppObjectListDef") : ExtendsObject.Properties.As<StoryListProperties>().AppObjectListDef; }
			set { Set("qAppObjectListDef", value); }
		}
	}
}
