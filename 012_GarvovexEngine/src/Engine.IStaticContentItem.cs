/*
 * One static content entry implementing IAbstractStructure, carrying two strings: a URL definition
 * and a URL.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public interface IStaticContentListItem : IAbstractStructure
	{
		[JsonProperty("qUrlDef")]
		string UrlDef { get; set; }

		[JsonProperty("qUrl")]
		string Url { get; set; }
	}
}
