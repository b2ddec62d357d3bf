/*
 * Result structure carrying only the app id string under qAppId.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public interface ITransformAppResult : IAbstractStructure
	{
		[JsonProperty("qAppId")]
		string AppId { get; set; }
	}
}
