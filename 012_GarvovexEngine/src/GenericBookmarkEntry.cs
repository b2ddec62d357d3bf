using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericBookmarkEntry"/>.
	/// </summary>
	[ValueClass]
	public class GenericBookmarkEntry : IGenericBookmarkEntry
	{
		[JsonProperty("qProperties")]
		public GenericBookmarkProperties Properties { get; set; }

		[JsonProperty("qBookmark")]
		public NxBookmark Bookmark { get; set; }

		[JsonProperty("qClassicBookmark")]
		public Bookmark ClassicBookmark { get; set; }

		[JsonProperty("qClassicMetadata")]
		public MetaData ClassicMetadata { get; set; }
	}
}
