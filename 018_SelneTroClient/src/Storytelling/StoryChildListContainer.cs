namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="IStoryChildListContainer"/>, read and written by its JSON names.
	/// </summary>
	public class StoryChildListContainer : NxContainerEntry, IStoryChildListContainer
	{
		[JsonProperty("qData")]
		public SlideObjectView Data
		{
			get { return Get<SlideObjectView>("qData"); }
			set { Set("qData", value); }
		}
	}
}
