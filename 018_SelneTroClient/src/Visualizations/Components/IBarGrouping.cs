using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="BarGrouping"/>.
    /// </summary>
    public interface IBarGrouping : IAbstractStructure
    {
        [JsonProperty("grouping")]
        BarGroupingGrouping Grouping { get; set; }
    }
}
