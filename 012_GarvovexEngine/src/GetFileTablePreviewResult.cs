using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGetFileTablePreviewResult"/>.
	/// </summary>
	[ValueClass]
	public class GetFileTablePreviewResult : IGetFileTablePreviewResult
	{
		[JsonProperty("qPreview")]
		public IEnumerable<DataRecord> Preview { get; set; }

		[JsonProperty("qFormatSpec")]
		public string FormatSpec { get; set; }
	}
}
