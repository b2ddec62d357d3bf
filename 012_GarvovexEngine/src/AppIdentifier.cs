using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Identifies an app and holds its basic information.
	/// </summary>
	public class AppIdentifier : IAppIdentifier
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AppIdentifier"/> class.
		/// </summary>
		public AppIdentifier() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="AppIdentifier"/> class with the given app id.
		/// </summary>
		public AppIdentifier(string appId)
		{
			// Only the id is set, and the other properties stay at their defaults until set or
			// filled by deserialization.
			AppId = appId;
		}

		/// <summary>
		/// This is internal so that code inside the assembly can build a complete entry in one
		/// step; outside callers use the public constructors or the setters.
		/// </summary>
		internal AppIdentifier(string appName, string appId, int connectedUsers, double fileTime, double fileSize, NxMeta meta, string lastReloadTime, string title, StaticContentUrl thumbnail)
		{
			// Each argument goes to the property of the same meaning, and none is checked.
			AppName = appName;
			AppId = appId;
			ConnectedUsers = connectedUsers;
			FileTime = fileTime;
			FileSize = fileSize;
			Meta = meta;
			LastReloadTime = lastReloadTime;
			Title = title;
			Thumbnail = thumbnail;
		}

		/// <summary>
		/// Each JsonProperty name is the engine's key for the field; the C# property names can
		/// change freely, but these strings cannot.
		/// </summary>
		[JsonProperty("qDocName")]
		public string AppName { get; set; }

		[JsonProperty("qDocId")]
		public string AppId { get; set; }

		[JsonProperty("qConnectedUsers")]
		public int ConnectedUsers { get; set; }

		/// <summary>
		/// The file time is kept as a double exactly as it arrives; no date conversion is done
		/// here.
		/// </summary>
		[JsonProperty("qFileTime")]
		public double FileTime { get; set; }

		/// <summary>
		/// The size is also a double, so it is not limited to the int range.
		/// </summary>
		[JsonProperty("qFileSize")]
		public double FileSize { get; set; }

		[JsonProperty("qMeta")]
		public NxMeta Meta { get; set; }

		/// <summary>
		/// The reload time stays a string and is not parsed.
		/// </summary>
		[JsonProperty("qLastReloadTime")]
		public string LastReloadTime { get; set; }

		[JsonProperty("qTitle")]
		public string Title { get; set; }

		[JsonProperty("qThumbnail")]
		public StaticContentUrl Thumbnail { get; set; }
	}
}
