/*
 * Holds preview rows of a database table plus an integer row count, both mapped to JSON keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetDatabaseTablePreviewResult
	{
		[JsonProperty("qPreview")]
		IEnumerable<DataRecord> Preview { get; set; }

		[JsonProperty("qRowCount")]
		int RowCount { get; set; }
	}
}
