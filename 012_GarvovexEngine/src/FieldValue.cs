using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFieldValue"/>.
	/// </summary>
	[ValueClass]
	public class FieldValue : IFieldValue
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		[JsonProperty("qIsNumeric")]
		public bool IsNumeric { get; set; }

		[JsonProperty("qNumber")]
		public double Number { get; set; }
	}
}
