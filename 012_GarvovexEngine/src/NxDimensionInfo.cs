using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxDimensionInfo : AbstractStructure, INxDimensionInfo
	{
		[JsonProperty("qFallbackTitle")]
		public string FallbackTitle { get => Get<string>("qFallbackTitle"); set => Set("qFallbackTitle", value); }

		[JsonProperty("qCardinal")]
		public int Cardinal { get => Get<int>("qCardinal"); set => Set("qCardinal", value); }

		/// <summary>
		/// NxDimensionType names only Discrete, which is at zero.
		/// </summary>
		[JsonProperty("qDimensionType")]
		public NxDimensionType DimensionType { get => Get<NxDimensionType>("qDimensionType"); set => Set("qDimensionType", value); }

		[JsonProperty("qTags")]
		public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }

		/// <summary>
		/// ListObject.GetStateCountsAsync returns this member as is, so the key must stay
		/// qStateCounts.
		/// </summary>
		[JsonProperty("qStateCounts")]
		public NxStateCounts StateCounts { get => Get<NxStateCounts>("qStateCounts"); set => Set("qStateCounts", value); }
	}
}
