/*
 * Properties counterpart named for StaticContentUrl; it uses the same qUrl key as
 * IStaticContentUrl.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.StaticContentUrl")]
	public interface IStaticContentUrlDef : IAbstractStructure
	{
		[JsonProperty("qUrl")]
		string Url { get; set; }
	}
}
