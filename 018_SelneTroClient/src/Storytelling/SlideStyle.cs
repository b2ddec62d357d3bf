namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideStyle"/>, read and written by its JSON names.
	/// </summary>
	public class SlideStyle : AbstractStructure, ISlideStyle
	{
		[JsonProperty("sheetId")]
		public string SheetId
		{
			get { return Get<string>("sheetId"); }
			set { Set("sheetId", value); }
		}

		/// <summary>
		/// Parent and Id are plain strings, and nothing here checks that a parent refers to an
		/// existing style.
		/// </summary>
		[JsonProperty("parent")]
		public string Parent
		{
			get { return Get<string>("parent"); }
			set { Set("parent", value); }
		}

		/// <summary>
		/// Keep the one-letter key "v" exactly as it stands; the property name follows it.
		/// </summary>
		[JsonProperty("v")]
		public string V
		{
			get { return Get<string>("v"); }
			set { Set("v", value); }
		}

		/// <summary>
		/// Classes is a single string rather than a collection.
		/// </summary>
		[JsonProperty("classes")]
		public string Classes
		{
			get { return Get<string>("classes"); }
			set { Set("classes", value); }
		}

		[JsonProperty("color")]
		public string Color
		{
			get { return Get<string>("color"); }
			set { Set("color", value); }
		}

		[JsonProperty("isNew")]
		public bool IsNew
		{
			get { return Get<bool>("isNew"); }
			set { Set("isNew", value); }
		}

		[JsonProperty("text")]
		public string Text
		{
			get { return Get<string>("text"); }
			set { Set("text", value); }
		}

		[JsonProperty("id")]
		public string Id
		{
			get { return Get<string>("id"); }
			set { Set("id", value); }
		}
	}
}
