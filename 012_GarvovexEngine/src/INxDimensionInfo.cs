using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxDimensionInfo"/>.
	/// </summary>
	[ValueClass]
	public interface INxDimensionInfo : IAbstractStructure
	{
		[JsonProperty("qFallbackTitle")]
		string FallbackTitle { get; set; }
		/// <summary>
		/// Cardinal is an int, so counts above 2,147,483,647 cannot be represented.
		/// </summary>
		[JsonProperty("qCardinal")]
		int Cardinal { get; set; }
		[JsonProperty("qDimensionType")]
		NxDimensionType DimensionType { get; set; }
		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }
		[JsonProperty("qStateCounts")]
		NxStateCounts StateCounts { get; set; }
	}
}
