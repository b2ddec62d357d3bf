using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	///<summary>
	/// Frequency distribution data for profiling.
	///</summary> 
	[ValueClass]
	public interface IFrequencyDistributionData
	{
		///<summary>
		/// Number of bins used to calculate the fDistribution values.
		///</summary> 
		[JsonProperty("qNumberOfBins")]
		int NumberOfBins { get; set; }
		///<summary>
		/// Double vector containing the intervals borders.
		///</summary> 
		[JsonProperty("qBinsEdges")]
		IEnumerable<double> BinsEdges { get; set; }
		///<summary>
		/// Integer vector containing the number of rows for each interval.
		///</summary> 
		[JsonProperty("qFrequencies")]
		IEnumerable<int> Frequencies { get; set; }
	}
}
