using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ContentLibraryList"/>.
	/// </summary>
	[ValueClass]
	public interface IContentLibraryList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<ContentLibraryListItem> Items { get; set; }
	}
}
