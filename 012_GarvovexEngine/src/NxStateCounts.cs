/*
 * A value structure that holds eight integer state counts. Each property reads and writes the
 * inherited store through Get and Set. The same string serves as the store key and as the Json.NET
 * property name, so the stored key and the JSON member stay identical.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxStateCounts : AbstractStructure
	{
		/// <summary>
		/// The string "qLocked" appears three times here, in the attribute, the getter and the
		/// setter. Renaming it in only one place would split the JSON member from the stored value.
		/// The same holds for every property below.
		/// </summary>
		[JsonProperty("qLocked")]
		public int Locked { get => Get<int>("qLocked"); set => Set("qLocked", value); }

		[JsonProperty("qSelected")]
		public int Selected { get => Get<int>("qSelected"); set => Set("qSelected", value); }

		[JsonProperty("qOption")]
		public int Option { get => Get<int>("qOption"); set => Set("qOption", value); }

		[JsonProperty("qDeselected")]
		public int Deselected { get => Get<int>("qDeselected"); set => Set("qDeselected", value); }

		[JsonProperty("qAlternative")]
		public int Alternative { get => Get<int>("qAlternative"); set => Set("qAlternative", value); }

		[JsonProperty("qExcluded")]
		public int Excluded { get => Get<int>("qExcluded"); set => Set("qExcluded", value); }

		[JsonProperty("qSelectedExcluded")]
		public int SelectedExcluded { get => Get<int>("qSelectedExcluded"); set => Set("qSelectedExcluded", value); }

		[JsonProperty("qLockedExcluded")]
		public int LockedExcluded { get => Get<int>("qLockedExcluded"); set => Set("qLockedExcluded", value); }
	}
}
