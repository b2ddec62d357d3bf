/*
 * Layout counterpart named for StaticContentUrlDef in its attribute, exposing one URL string under
 * qUrl.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.StaticContentUrlDef")]
	public interface IStaticContentUrl : IAbstractStructure
	{
		[JsonProperty("qUrl")]
		string Url { get; set; }
	}
}
