using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using System;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The members of <see cref="BoxColor"/>.
    /// </summary>
    public interface IBoxColor : IAbstractStructure
    {
        [JsonProperty("index")]
        int Index { get; set; }

        /// <summary>
        /// Color is a string, with Index kept under its own key.
        /// </summary>
        [JsonProperty("color")]
        string Color { get; set; }
    }
}
