/*
 * Holds a group name and the name of its current item.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGroupStateInfo
	{
		[JsonProperty("qGroupName")]
		string GroupName { get; set; }

		[JsonProperty("qCurrentItemName")]
		string CurrentItemName { get; set; }
	}
}
