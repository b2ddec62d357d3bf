using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The members of <see cref="ColorSettings"/>.
    /// </summary>
    public interface IColorSettings : IAbstractStructure
    {
        [JsonProperty("box")]
        BoxColor Box { get; set; }

        /// <summary>
        /// Box and point colors are separate structures; only PointColor carries a palette and
        /// modes.
        /// </summary>
        [JsonProperty("point")]
        PointColor Point { get; set; }
    }
}
