/*
 * Pairs a bookmark with an identifier as one JSON-mapped user state record.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGenericUserState
	{
		[JsonProperty("qBookmark")]
		NxBookmark Bookmark { get; set; }

		[JsonProperty("qId")]
		string Id { get; set; }
	}
}
