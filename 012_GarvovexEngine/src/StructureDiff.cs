using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IStructureDiff"/>.
	/// </summary>
	[ValueClass]
	public class StructureDiff : IStructureDiff
	{
		/// <summary>
		/// Kind of difference; the engine names its members.
		/// </summary>
		public enum DiffType
		{
		}

		[JsonProperty("qType")]
		public StructureDiff.DiffType Type { get; set; }

		[JsonProperty("qPath")]
		public List<string> Path { get; set; }

		[JsonProperty("qOldValue")]
		public string OldValue { get; set; }

		[JsonProperty("qNewValue")]
		public string NewValue { get; set; }

		[JsonProperty("qOldType")]
		public string OldType { get; set; }

		[JsonProperty("qNewType")]
		public string NewType { get; set; }
	}
}
