using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFieldScores"/>.
	/// </summary>
	[ValueClass]
	public class FieldScores : IFieldScores
	{
		[JsonProperty("qFieldName")]
		public string FieldName { get; set; }

		[JsonProperty("qReadableName")]
		public string ReadableName { get; set; }

		[JsonProperty("qCardinalRatio")]
		public double CardinalRatio { get; set; }

		[JsonProperty("qSymbolScore")]
		public double SymbolScore { get; set; }

		[JsonProperty("qRowScore")]
		public double RowScore { get; set; }
	}
}
