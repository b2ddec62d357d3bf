using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The members of <see cref="PresentationSettings"/>.
    /// </summary>
    public interface IPresentationSettings : IAbstractStructure
    {
        [JsonProperty("visibleComponents")]
        PresentationSettingsVisibleComponents VisibleComponents { get; set; }

        /// <summary>
        /// The data point settings sit here, beside the visible-components choice.
        /// </summary>
        [JsonProperty("dataPoint")]
        DataPoint DataPoint { get; set; }
    }
}
