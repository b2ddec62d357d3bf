using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkFieldPageEx"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkFieldPageEx
	{
		/// <summary>
		/// The same index pair as BookmarkFieldPage, plus the state name it applies to.
		/// </summary>
		[JsonProperty("qStateName")]
		string StateName { get; set; }

		[JsonProperty("qStartIndex")]
		int StartIndex { get; set; }

		[JsonProperty("qEndIndex")]
		int EndIndex { get; set; }
	}
}
