using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkFieldPage"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkFieldPage
	{
		[JsonProperty("qStartIndex")]
		int StartIndex { get; set; }

		[JsonProperty("qEndIndex")]
		int EndIndex { get; set; }
	}
}
