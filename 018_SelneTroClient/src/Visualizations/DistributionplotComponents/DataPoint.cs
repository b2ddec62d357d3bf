/*
 * Data point settings for a distribution plot, kept in the keyed store; a new instance starts with
 * bubbleScales at 100 and no displacement.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
	public class DataPoint : AbstractStructure, IDataPoint
	{
		[JsonProperty("bubbleScales")]
		public int BubbleScales
		{
			get { return Get<int>("bubbleScales"); } 
			set { Set("bubbleScales", value); }
		}

		[JsonProperty("displacement")]
		public DataPointDisplacement Displacement
		{
			get { return Get<DataPointDisplacement>("displacement"); } 
			set { Set("displacement", value); }
		}

		public DataPoint()
		{
			Set("bubbleScales", 100);
			Set("displacement", DataPointDisplacement.None);
		}
	}
}
