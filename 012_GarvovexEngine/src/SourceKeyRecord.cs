using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISourceKeyRecord"/>.
	/// </summary>
	[ValueClass]
	public class SourceKeyRecord : ISourceKeyRecord
	{
		[JsonProperty("qKeyFields")]
		public IEnumerable<string> KeyFields { get; set; }

		[JsonProperty("qTables")]
		public IEnumerable<string> Tables { get; set; }
	}
}
