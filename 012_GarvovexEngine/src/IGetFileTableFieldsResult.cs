/*
 * Holds the fields of a file table together with a format specification string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetFileTableFieldsResult
	{
		[JsonProperty("qFields")]
		IEnumerable<DataField> Fields { get; set; }

		[JsonProperty("qFormatSpec")]
		string FormatSpec { get; set; }
	}
}
