namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlidePosition"/>, read and written by its JSON names.
	/// </summary>
	public class SlidePosition : AbstractStructure, ISlidePosition
	{
		/// <summary>
		/// Top, Left, Width and Height are held as strings, so no numeric parsing or range check
		/// happens in this type.
		/// </summary>
		[JsonProperty("top")]
		public string Top
		{
			get { return Get<string>("top"); }
			set { Set("top", value); }
		}

		[JsonProperty("left")]
		public string Left
		{
			get { return Get<string>("left"); }
			set { Set("left", value); }
		}

		[JsonProperty("width")]
		public string Width
		{
			get { return Get<string>("width"); }
			set { Set("width", value); }
		}

		[JsonProperty("height")]
		public string Height
		{
			get { return Get<string>("height"); }
			set { Set("height", value); }
		}

		/// <summary>
		/// The hyphen in "z-index" rules it out as a C# name, so ZIndex reaches the key only
		/// through these strings.
		/// </summary>
		[JsonProperty("z-index")]
		public int ZIndex
		{
			get { return Get<int>("z-index"); }
			set { Set("z-index", value); }
		}
	}
}
