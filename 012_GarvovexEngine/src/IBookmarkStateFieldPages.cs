using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkStateFieldPages"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkStateFieldPages
	{
		[JsonProperty("qStatePages")]
		IEnumerable<BookmarkFieldPageEx> StatePages { get; set; }
	}
}
