using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="MediaList"/>.
	/// </summary>
	[ValueClass]
	public interface IMediaList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		System.Collections.Generic.IEnumerable<MediaListItem> Items { get; set; }
	}
}
