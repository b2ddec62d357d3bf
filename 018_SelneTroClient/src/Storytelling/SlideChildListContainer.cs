namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideChildListContainer"/>, read and written by its JSON names.
	/// </summary>
	public class SlideChildListContainer : NxContainerEntry, ISlideChildListContainer
	{
		[JsonProperty("qData")]
		public SlideItemObjectView Data
		{
			get { return Get<SlideItemObjectView>("qData"); }
			set { Set("qData", value); }
		}
	}
}
