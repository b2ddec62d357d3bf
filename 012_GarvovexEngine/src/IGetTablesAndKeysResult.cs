/*
 * Holds table records and source key records under the short JSON keys qtr and qk.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetTablesAndKeysResult
	{
		[JsonProperty("qtr")]
		IEnumerable<TableRecord> Tr { get; set; }

		[JsonProperty("qk")]
		IEnumerable<SourceKeyRecord> K { get; set; }
	}
}
