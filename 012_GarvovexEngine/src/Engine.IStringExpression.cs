/*
 * A structure wrapping one expression string under the JSON key qExpr.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public interface IStringExpression : IAbstractStructure
	{
		[JsonProperty("qExpr")]
		string Expr { get; set; }
	}
}
