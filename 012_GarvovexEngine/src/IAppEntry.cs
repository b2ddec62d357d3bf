using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AppEntry"/>.
	/// </summary>
	[ValueClass]
	public interface IAppEntry
	{
		[JsonProperty("qID")]
		string ID { get; set; }

		[JsonProperty("qTitle")]
		string Title { get; set; }

		[JsonProperty("qPath")]
		string Path { get; set; }

		/// <summary>
		/// The reload time stays the engine's string; it is not parsed into a date.
		/// </summary>
		[JsonProperty("qLastReloadTime")]
		string LastReloadTime { get; set; }

		[JsonProperty("qReadOnly")]
		bool ReadOnly { get; set; }

		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }

		[JsonProperty("qThumbnail")]
		StaticContentUrl Thumbnail { get; set; }

		/// <summary>
		/// FileSize is a long here, while IAppIdentifier holds its file size as a double.
		/// </summary>
		[JsonProperty("qFileSize")]
		long FileSize { get; set; }

		[JsonProperty("qHasSectionAccess")]
		bool HasSectionAccess { get; set; }
	}
}
