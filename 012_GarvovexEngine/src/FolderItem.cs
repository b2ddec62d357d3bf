using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFolderItem"/>.
	/// </summary>
	[ValueClass]
	public class FolderItem : IFolderItem
	{
		[JsonProperty("qName")]
		public string Name { get; set; }

		[JsonProperty("qType")]
		public FolderItemType Type { get; set; }
	}
}
