using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkListDef"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkListDef : IAbstractStructure
	{
		[JsonProperty("qType")]
		string Type { get; set; }

		[JsonProperty("qData")]
		JsonObject Data { get; set; }

		/// <summary>
		/// Adds IncludePatches to the type and data fields that an app object list def also has.
		/// </summary>
		[JsonProperty("qIncludePatches")]
		bool IncludePatches { get; set; }
	}
}
