/*
 * A structure whose only member is its collection of StaticContentListItem entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public interface IStaticContentList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<StaticContentListItem> Items { get; set; }
	}
}
