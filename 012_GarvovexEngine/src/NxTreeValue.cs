using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxTreeValue"/>.
	/// </summary>
	[ValueClass]
	public class NxTreeValue : INxTreeValue
	{
		[JsonProperty("qText")]
		public string Text { get; set; }

		[JsonProperty("qValue")]
		public double Value { get; set; }

		[JsonProperty("qAttrExps")]
		public NxAttributeExpressionValues AttrExps { get; set; }

		[JsonProperty("qAttrDims")]
		public NxAttributeDimValues AttrDims { get; set; }
	}
}
