using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The members of <see cref="DataPoint"/>.
    /// </summary>
    public interface IDataPoint : IAbstractStructure
    {
        [JsonProperty("bubbleScales")]
        int BubbleScales { get; set; }

        /// <summary>
        /// DataPointDisplacement names only None, written as "none".
        /// </summary>
        [JsonProperty("displacement")]
        DataPointDisplacement Displacement { get; set; }
    }
}
