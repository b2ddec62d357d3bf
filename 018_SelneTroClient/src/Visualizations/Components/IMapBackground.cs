namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="MapBackground"/>.
    /// </summary>
    public interface IMapBackground : IAbstractStructure
    {
        /// <summary>
        /// When false, the layers below may still be stored; all three keys are serialized
        /// independently.
        /// </summary>
        [JsonProperty("show")]
        bool Show { get; set; }

        [JsonProperty("defaultMapService")]
        bool DefaultMapService { get; set; }

        /// <summary>
        /// Elements are the concrete MapBackgroundLayer class, not IMapBackgroundLayer.
        /// </summary>
        [JsonProperty("layers")]
        IEnumerable<MapBackgroundLayer> Layers { get; set; }
    }
}
