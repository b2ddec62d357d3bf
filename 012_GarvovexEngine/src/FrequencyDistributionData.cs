using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFrequencyDistributionData"/>.
	/// </summary>
	[ValueClass]
	public class FrequencyDistributionData : IFrequencyDistributionData
	{
		[JsonProperty("qNumberOfBins")]
		public int NumberOfBins { get; set; }

		[JsonProperty("qBinsEdges")]
		public IEnumerable<double> BinsEdges { get; set; }

		[JsonProperty("qFrequencies")]
		public IEnumerable<int> Frequencies { get; set; }
	}
}
