/*
 * Holds an item's name and FolderItemType, serialized as qName and qType.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{

    [ValueClass]
	public interface IFolderItem
	{
		[JsonProperty("qName")]
		string Name { get; set; }
		[JsonProperty("qType")]
		FolderItemType Type { get; set; }
	}
}
