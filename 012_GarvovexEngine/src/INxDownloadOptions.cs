using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxDownloadOptions"/>.
	/// </summary>
	[ValueClass]
	public interface INxDownloadOptions
	{
		[JsonProperty("qBookmarkId")]
		string BookmarkId { get; set; }

		/// <summary>
		/// Expires is an int, capping it at 2,147,483,647 in whatever unit the engine reads.
		/// </summary>
		[JsonProperty("qExpires")]
		int Expires { get; set; }

		[JsonProperty("qServeOnce")]
		bool ServeOnce { get; set; }
	}
}
