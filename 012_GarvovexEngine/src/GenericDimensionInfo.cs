using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericDimensionInfo"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class GenericDimensionInfo : AbstractStructure, IGenericDimensionInfo
	{
		/// <summary>
		/// Every accessor pairs its JsonProperty name with the same key in Get and Set. Keep all
		/// three strings in step when adding or renaming a member.
		/// </summary>
		[JsonProperty("qApprMaxGlyphCount")]
		public int ApprMaxGlyphCount { get { return Get<int>("qApprMaxGlyphCount"); } set { Set<int>("qApprMaxGlyphCount", value); } }

		[JsonProperty("qCardinal")]
		public int Cardinal { get { return Get<int>("qCardinal"); } set { Set<int>("qCardinal", value); } }

		[JsonProperty("qTags")]
		public IEnumerable<string> Tags { get { return Get<IEnumerable<string>>("qTags"); } set { Set<IEnumerable<string>>("qTags", value); } }

		[JsonProperty("qIsSemantic")]
		public bool IsSemantic { get { return Get<bool>("qIsSemantic"); } set { Set<bool>("qIsSemantic", value); } }

		[JsonProperty("qAndMode")]
		public bool AndMode { get { return Get<bool>("qAndMode"); } set { Set<bool>("qAndMode", value); } }
	}
}
