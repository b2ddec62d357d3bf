/*
 * Describes one data model table: name, row count, fields, position, comment, tags, profiling data
 * and flags for loose, direct discovery and synthetic tables.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableRecord
	{
		[JsonProperty("qName")]
		string Name { get; set; }

		[JsonProperty("qLoose")]
		bool Loose { get; set; }

		/// <summary>
		/// The row count is long, unlike the int counts used in the search types.
		/// </summary>
		[JsonProperty("qNoOfRows")]
		long NoOfRows { get; set; }

		[JsonProperty("qFields")]
		IEnumerable<FieldInTableData> Fields { get; set; }

		[JsonProperty("qPos")]
		Point Pos { get; set; }

		[JsonProperty("qComment")]
		string Comment { get; set; }

		[JsonProperty("qIsDirectDiscovery")]
		bool IsDirectDiscovery { get; set; }

		[JsonProperty("qIsSynthetic")]
		bool IsSynthetic { get; set; }

		[JsonProperty("qTableTags")]
		IEnumerable<string> TableTags { get; set; }

		[JsonProperty("qProfilingData")]
		TableProfilingData ProfilingData { get; set; }
	}
}
