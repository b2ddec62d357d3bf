using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFieldOrColumn"/>.
	/// </summary>
	[ValueClass]
	public class FieldOrColumn : IFieldOrColumn
	{
		[JsonProperty("qFieldName")]
		public string FieldName { get; set; }

		[JsonProperty("qTableName")]
		public string TableName { get; set; }
	}
}
