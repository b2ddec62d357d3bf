namespace SelneTro.Client.Storytelling
{
	using System;
	using System.Collections.Generic;
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using SelneTro.Client.Snapshot;

	/// <summary>
	/// The structure of <see cref="ISlideItemProperties"/>, read and written by its JSON names.
	/// </summary>
	public class SlideItemProperties : GenericObjectProperties, ISlideItemProperties
	{
		[JsonProperty("title")]
		public string Title
		{
			// When ExtendsId is set, every getter reads from the extended object's properties, but
			// every setter still writes here. A value set then is not read back until ExtendsId is
			// cleared. An ExtendsId of only whitespace counts as none.
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("title") : ExtendsObject.Properties.As<SlideItemProperties>().Title; }
			set { Set("title", value); }
		}

		[JsonProperty("ratio")]
		public bool Ratio
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<bool>("ratio") : ExtendsObject.Properties.As<SlideItemProperties>().Ratio; }
			set { Set("ratio", value); }
		}

		[JsonProperty("position")]
		public SlidePosition Position
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SlidePosition>("position") : ExtendsObject.Properties.As<SlideItemProperties>().Position; }
			set { Set("position", value); }
		}

		[JsonProperty("dataPath")]
		public string DataPath
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("dataPath") : ExtendsObject.Properties.As<SlideItemProperties>().DataPath; }
			set { Set("dataPath", value); }
		}

		[JsonProperty("srcPath")]
		public StaticContentUrlContainerDef SrcPath
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StaticContentUrlContainerDef>("srcPath") : ExtendsObject.Properties.As<SlideItemProperties>().SrcPath; }
			set { Set("srcPath", value); }
		}

		[JsonProperty("visualization")]
		public string Visualization
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("visualization") : ExtendsObject.Properties.As<SlideItemProperties>().Visualization; }
			set { Set("visualization", value); }
		}

		[JsonProperty("visualizationType")]
		public string VisualizationType
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("visualizationType") : ExtendsObject.Properties.As<SlideItemProperties>().VisualizationType; }
			set { Set("visualizationType", value); }
		}

		[JsonProperty("style")]
		public SlideStyle Style
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SlideStyle>("style") : ExtendsObject.Properties.As<SlideItemProperties>().Style; }
			set { Set("style", value); }
		}

		[JsonProperty("sheetId")]
		public string SheetId
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("sheetId") : ExtendsObject.Properties.As<SlideItemProperties>().SheetId; }
			set { Set("sheetId", value); }
		}

		[JsonProperty("selectionState")]
		public SelectionState SelectionState
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SelectionState>("selectionState") : ExtendsObject.Properties.As<SlideItemProperties>().SelectionState; }
			set { Set("selectionState", value); }
		}

		[JsonProperty("qEmbeddedSnapshotDef")]
		public SnapshotProperties EmbeddedSnapshotDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SnapshotProperties>("qEmbeddedSnapshotDef") : ExtendsObject.Properties.As<SlideItemProperties>().EmbeddedSnapshotDef; }
			set { Set("qEmbeddedSnapshotDef", value); }
		}
	}
}
