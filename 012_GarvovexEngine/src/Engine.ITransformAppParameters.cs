/*
 * Request structure with three strings: a name, a space id and a script parameter prefix.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public interface ITransformAppParameters : IAbstractStructure
	{
		[JsonProperty("qName")]
		string Name { get; set; }

		[JsonProperty("qSpaceId")]
		string SpaceId { get; set; }

		[JsonProperty("qScriptParameterPrefix")]
		string ScriptParameterPrefix { get; set; }
	}
}
