using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGetFileTableFieldsResult"/>.
	/// </summary>
	[ValueClass]
	public class GetFileTableFieldsResult : IGetFileTableFieldsResult
	{
		[JsonProperty("qFields")]
		public IEnumerable<DataField> Fields { get; set; }

		[JsonProperty("qFormatSpec")]
		public string FormatSpec { get; set; }
	}
}
