using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IProgressMessage"/>.
	/// </summary>
	[ValueClass]
	public class ProgressMessage : IProgressMessage
	{
		[JsonProperty("qMessageCode")]
		public int MessageCode { get; set; }

		[JsonProperty("qMessageParameters")]
		public IEnumerable<string> MessageParameters { get; set; }
	}
}
