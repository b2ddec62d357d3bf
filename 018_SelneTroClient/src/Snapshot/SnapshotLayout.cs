namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using System;

	/// <summary>
	/// The structure of <see cref="ISnapshotLayout"/>, read and written by its JSON names.
	/// </summary>
	public class SnapshotLayout : GenericBookmarkLayout, ISnapshotLayout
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

		[JsonProperty("sheetId")]
		public string SheetId
		{
			get { return Get<string>("sheetId"); }
			set { Set("sheetId", value); }
		}

		[JsonProperty("snapshotData")]
		public SnapshotData SnapshotData
		{
			get { return Get<SnapshotData>("snapshotData"); }
			set { Set("snapshotData", value); }
		}

		[JsonProperty("visualizationType")]
		public string VisualizationType
		{
			get { return Get<string>("visualizationType"); }
			set { Set("visualizationType", value); }
		}

		/// <summary>
		/// Held as a float, not a date.
		/// </summary>
		[JsonProperty("timestamp")]
		public float Timestamp
		{
			get { return Get<float>("timestamp"); }
			set { Set("timestamp", value); }
		}

		[JsonProperty("sourceObjectId")]
		public string SourceObjectId
		{
			get { return Get<string>("sourceObjectId"); }
			set { Set("sourceObjectId", value); }
		}

		[JsonProperty("isClone")]
		public bool IsClone
		{
			get { return Get<bool>("isClone"); }
			set { Set("isClone", value); }
		}

		/// <summary>
		/// Named Meta in code, "qMeta" in the JSON.
		/// </summary>
		[JsonProperty("qMeta")]
		public MetaAttributes Meta
		{
			get { return Get<MetaAttributes>("qMeta"); }
			set { Set("qMeta", value); }
		}
	}
}
