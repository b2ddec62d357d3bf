using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IStringExpr"/>.
	/// </summary>
	[ValueClass]
	public class StringExpr : IStringExpr
	{
		[JsonProperty("qv")]
		public string v { get; set; }
	}
}
