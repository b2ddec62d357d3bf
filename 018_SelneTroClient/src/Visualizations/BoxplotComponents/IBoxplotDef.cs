using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="BoxplotDef"/>.
    /// </summary>
    public interface IBoxplotDef : IAbstractStructure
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
        /// The definition side carries qHyperCubeDef in place of the layout's qHyperCube.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }
    }
}
