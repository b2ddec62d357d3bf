using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGetDerivedFieldResult"/>.
	/// </summary>
	[ValueClass]
	public class GetDerivedFieldResult : IGetDerivedFieldResult
	{
		[JsonProperty("qFields")]
		public NxDerivedField Fields { get; set; }

		[JsonProperty("qReturn")]
		public bool Return { get; set; }
	}
}
