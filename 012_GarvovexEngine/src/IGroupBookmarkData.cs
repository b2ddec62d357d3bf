/*
 * Stores a group identifier and an integer cycle position as bookmark data.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGroupBookmarkData
	{
		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qCyclePos")]
		int CyclePos { get; set; }
	}
}
