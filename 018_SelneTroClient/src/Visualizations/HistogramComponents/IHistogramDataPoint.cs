using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
    /// <summary>
    /// The members of <see cref="HistogramDataPoint"/>.
    /// </summary>
    public interface IHistogramDataPoint : IAbstractStructure
    {
        [JsonProperty("showLabels")]
        bool ShowLabels { get; set; }
    }
}
