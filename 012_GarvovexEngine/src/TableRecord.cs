using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ITableRecord"/>.
	/// </summary>
	[ValueClass]
	public class TableRecord : ITableRecord
	{
		[JsonProperty("qName")]
		public string Name { get; set; }

		[JsonProperty("qLoose")]
		public bool Loose { get; set; }

		[JsonProperty("qNoOfRows")]
		public long NoOfRows { get; set; }

		[JsonProperty("qFields")]
		public IEnumerable<FieldInTableData> Fields { get; set; }

		[JsonProperty("qPos")]
		public Point Pos { get; set; }

		[JsonProperty("qComment")]
		public string Comment { get; set; }

		[JsonProperty("qIsDirectDiscovery")]
		public bool IsDirectDiscovery { get; set; }

		[JsonProperty("qIsSynthetic")]
		public bool IsSynthetic { get; set; }

		[JsonProperty("qTableTags")]
		public IEnumerable<string> TableTags { get; set; }

		[JsonProperty("qProfilingData")]
		public TableProfilingData ProfilingData { get; set; }
	}
}
