namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideChildList"/>, read and written by its JSON names.
	/// </summary>
	public class SlideChildList : ChildList, ISlideChildList
	{
		[JsonProperty("qItems")]
		public IEnumerable<SlideChildListContainer> Items
		{
			get { return Get<IEnumerable<SlideChildListContainer>>("qItems"); }
			set { Set("qItems", value); }
		}
	}
}
