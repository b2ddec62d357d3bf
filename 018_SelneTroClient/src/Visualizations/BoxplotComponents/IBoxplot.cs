using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Boxplot"/>.
    /// </summary>
    public interface IBoxplot : IAbstractStructure
    {
        [JsonProperty("elements")]
        Elements Elements { get; set; }

        [JsonProperty("calculations")]
        Calculations Calculations { get; set; }

        [JsonProperty("color")]
        Color Color { get; set; }

        [JsonProperty("presentation")]
        Presentation Presentation { get; set; }

        /// <summary>
        /// This side holds qHyperCube, while IBoxplotDef holds qHyperCubeDef; the other four keys
        /// are shared.
        /// </summary>
        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }
}
