using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkList"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<NxContainerEntry> Items { get; set; }
	}
}
