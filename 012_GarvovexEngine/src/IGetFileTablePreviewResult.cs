/*
 * Holds preview records of a file table together with a format specification string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetFileTablePreviewResult
	{
		[JsonProperty("qPreview")]
		IEnumerable<DataRecord> Preview { get; set; }

		[JsonProperty("qFormatSpec")]
		string FormatSpec { get; set; }
	}
}
