namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="MapBackgroundLayer"/>.
    /// </summary>
    public interface IMapBackgroundLayer : IAbstractStructure
    {
        /// <summary>
        /// MapBackgroundLayerType names only XYZ, written to the JSON as "XYZ".
        /// </summary>
        [JsonProperty("type")]
        MapBackgroundLayerType Type { get; set; }

        /// <summary>
        /// A sequence, so one layer may list several URLs.
        /// </summary>
        [JsonProperty("urls")]
        IEnumerable<string> Urls { get; set; }

        [JsonProperty("attribution")]
        string Attribution { get; set; }
    }
}
