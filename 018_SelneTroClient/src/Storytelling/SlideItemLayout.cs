namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideItemLayout"/>, read and written by its JSON names.
	/// </summary>
	public class SlideItemLayout : GenericObjectLayout, ISlideItemLayout
	{
		/// <summary>
		/// Each getter and setter uses the same key as its JsonProperty name; change them together.
		/// </summary>
		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}

		[JsonProperty("ratio")]
		public bool Ratio
		{
			get { return Get<bool>("ratio"); }
			set { Set("ratio", value); }
		}

		[JsonProperty("position")]
		public SlidePosition Position
		{
			get { return Get<SlidePosition>("position"); }
			set { Set("position", value); }
		}

		[JsonProperty("dataPath")]
		public string DataPath
		{
			get { return Get<string>("dataPath"); }
			set { Set("dataPath", value); }
		}

		[JsonProperty("srcPath")]
		public StaticContentUrlContainer SrcPath
		{
			get { return Get<StaticContentUrlContainer>("srcPath"); }
			set { Set("srcPath", value); }
		}

		[JsonProperty("visualization")]
		public string Visualization
		{
			get { return Get<string>("visualization"); }
			set { Set("visualization", value); }
		}

		[JsonProperty("visualizationType")]
		public string VisualizationType
		{
			get { return Get<string>("visualizationType"); }
			set { Set("visualizationType", value); }
		}

		[JsonProperty("style")]
		public SlideStyle Style
		{
			get { return Get<SlideStyle>("style"); }
			set { Set("style", value); }
		}

		[JsonProperty("sheetId")]
		public string SheetId
		{
			get { return Get<string>("sheetId"); }
			set { Set("sheetId", value); }
		}

		[JsonProperty("selectionState")]
		public SelectionState SelectionState
		{
			get { return Get<SelectionState>("selectionState"); }
			set { Set("selectionState", value); }
		}

		/// <summary>
		/// Read back as a snapshot layout, while the properties hold a SnapshotProperties under the
		/// same key.
		/// </summary>
		[JsonProperty("qEmbeddedSnapshotDef")]
		public SnapshotLayout EmbeddedSnapshotDef
		{
			get { return Get<SnapshotLayout>("qEmbeddedSnapshotDef"); }
			set { Set("qEmbeddedSnapshotDef", value); }
		}
	}
}
